using System.Linq;
using Xunit;

/// <summary>The rules the jobs rest on, at their edges. P1 starts on platform 1, P2 on 3.</summary>
public class RuleTests
{
    [Fact]
    public void AttacksReachTheEndPlatformsAndAThrowTowardAnEndStaysOnTheRow()
    {
        Play.ToBattle("luchador", "hacker");
        // P2's pillar hits P1 on platform 0, then on 2.
        Play.Turn("left right right", "west right west");
        Assert.Equal((2, 3, 4, 5), Play.State());
        // P1's chair reaches P2 on platform 4; the piledriver from 3 throws P2 onto 4 again.
        Play.Turn("right west east", "south west west");
        Assert.Equal((3, 3, 4, 2), Play.State());
    }

    [Fact]
    public void JumpOntoTheOpponentBouncesShortAndJumpOverItLandsBeyondAndTurns()
    {
        Play.ToBattle("themask", "themask");
        Play.Turn("up up south", "south south south");
        Assert.Equal((4, 3), (Play.C1.PlatformIndex, Play.C2.PlatformIndex));
        Assert.Equal((-1, 1), (Play.C1.Direction, Play.C2.Direction));
        Assert.Equal((-1f, 1f), (Play.C1.transform.localScale.x, Play.C2.transform.localScale.x));
    }

    [Fact]
    public void LuchadorJumpPushesTheOpponentBackAndBouncesOffItAtTheRowEnd()
    {
        Play.ToBattle("luchador", "hacker");
        // P2's pillar hits P1 on 1; the jump onto 3 pushes P2 to 4 for 1, the jump onto 4 bounces back for 2.
        Play.Turn("up up south", "west west west");
        Assert.Equal((3, 4, 4, 2), Play.State());
    }

    [Fact]
    public void DodgeAvoidsANormalGrabButNotASpecialTierAttack()
    {
        Play.ToBattle("themask", "luchador");
        // P2 steps onto 4 and is hit through its dodge by the anvil three ahead.
        Play.Turn("south north south", "right down south");
        Assert.Equal(2, Play.C2.Health);
        Play.Turn("right right east", "south south down");
        Assert.Equal((3, 5, 4, 2), Play.State());
    }

    [Fact]
    public void GrabThroughADefendThrowsAndDealsItsDamageOnce()
    {
        Play.ToBattle("themask", "luchador");
        // P1 steps next to P2 and grabs it while it defends: thrown from 3 to 4 for the grab's 1 damage.
        Play.Queue(Play.P1, "right east south");
        Play.Queue(Play.P2, "south south south");
        var tempPoses = Play.Watch(() => Host.Screen().Split('\n').Single(item => item.Contains("Character1/Sprites/Body:")).Trim().Split(' ')[1]);
        Assert.Equal((4, 4), (Play.C2.PlatformIndex, Play.C2.Health));
        // The grab shows its hop, its lift and its throw, each in its own pose.
        Assert.Equal(new[] { "body_grab", "body_attack_upward", "body_grab_throw" }, tempPoses.Distinct().SkipWhile(item => item != "body_grab").Take(3));
    }
}
