/*
 * Plays whole battles through the Play helpers and the host, as the players would: both pick
 * masks, press buttons to queue actions, and let game time run. Each test then checks the
 * fighters' platform, health and facing, the lines the host's screen shows, and the battle state.
 * Pips counts a health bar's pips on screen; the asserts pair it with the fighter's health.
 */
using System.Linq;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests
{
    /// <summary>
    /// Counts the screen lines naming a pip under that player's health bar. The tests expect it to
    /// match Health, for example 5 at the start and 0 after a knockout.
    /// </summary>
    private static int Pips(int player) => Host.Screen().Split('\n').Count(item => item.Contains($"HealthBar{player}/Pip"));

    [Fact]
    public void BattleStartsWithFightersFacingOnTheirPlatformsAtFullHealthWithTheirMasksControls()
    {
        Play.ToBattle("hacker", "ninja");
        // P1 stands on platform 1 at x -2.5, facing right. P2 is its mirror on platform 3 at x
        // 2.5, facing left through a negative x scale.
        Assert.Equal((1, 1, -2.5f, 1f), (Play.C1.PlatformIndex, Play.C1.Direction, Play.C1.transform.position.x, Play.C1.transform.localScale.x));
        Assert.Equal((3, -1, 2.5f, -1f), (Play.C2.PlatformIndex, Play.C2.Direction, Play.C2.transform.position.x, Play.C2.transform.localScale.x));
        Assert.Equal((5, 5), (Play.C1.Health, Play.C2.Health));
        Assert.Equal((5, 5), (Pips(1), Pips(2)));
        // No queue line is on screen until an action is queued.
        Assert.False(Play.Shows("ActionQueue"));
        Assert.True(Play.Shows("Character1/Sprites/Body: body_idle"));
        Assert.True(Play.Shows("Character2/Sprites/Mask: mask_ninja"));
        Assert.True(Play.Shows("Controls1/ui_control_jump/icon: action_hacker_jump"));
        Assert.True(Play.Shows("Controls1/ui_control_attack/icon: action_hacker_pillar"));
        Assert.True(Play.Shows("Controls2/ui_control_grab/icon: action_ninja_izunadrop"));
        Assert.True(Play.Shows("Controls2/ui_control_dodge/icon: action_common_dodge"));
        // Only P1 plays on the keyboard device; P2 uses a pad, so only P1's controls show the
        // keyboard hint.
        Assert.True(Play.Shows("Controls1/ui_keyboard"));
        Assert.False(Play.Shows("Controls2/ui_keyboard"));
        Assert.Equal(BattleState.ActionSelection, Play.Battle.BattleState);
    }

    [Fact]
    public void QueueShowsCheckmarksAllowsOneDodgeAndOneSpecialCancelsTheLastAndStopsAtTheCap()
    {
        Play.ToBattle("luchador", "tiki");
        // The second down and the second north add nothing, so only slots 0 and 1 fill. Each
        // filled slot shows a checkmark rather than its move, and no box exists past the last
        // queued action.
        Play.Queue(Play.P1, "down down north north");
        Assert.Equal(BattleActionType.Dodge, Play.C1.GetCurrentAction(0).Type);
        Assert.Equal(BattleActionTier.Special, Play.C1.GetCurrentAction(1).Tier);
        Assert.Null(Play.C1.GetCurrentAction(2));
        Assert.True(Play.Shows("ActionQueue1/ActionBox1/icon: ui_action_checkmark"));
        Assert.False(Play.Shows("ActionQueue1/ActionBox2"));

        // Shoulder drops the last queued action, and its box disappears with it.
        Host.Press(Play.P1, "shoulder");
        Assert.Null(Play.C1.GetCurrentAction(1));
        Assert.False(Play.Shows("ActionQueue1/ActionBox1"));
        // North refills slot 1 with the special and west fills slot 2 with an attack. East finds
        // no fourth slot, since three is the cap.
        Play.Queue(Play.P1, "north west east");
        Assert.Equal(BattleActionTier.Special, Play.C1.GetCurrentAction(1).Tier);
        Assert.Equal(BattleActionType.Attack, Play.C1.GetCurrentAction(2).Type);
        Assert.Null(Play.C1.GetCurrentAction(3));
        Assert.True(Play.Shows("ActionQueue1/ActionBox2/icon: ui_action_checkmark"));

        // Once P2 has also queued three, the turn starts processing. From then on shoulder no
        // longer cancels, so slot 2 keeps its action.
        Play.Queue(Play.P2, "south south south");
        Assert.Equal(BattleState.ActionProcess, Play.Battle.BattleState);
        Host.Press(Play.P1, "shoulder");
        Assert.NotNull(Play.C1.GetCurrentAction(2));
    }

    [Fact]
    public void TurnRevealsThenResolvesBouncesHitsBlocksDodgesAndThrowsThenStartsANewTurn()
    {
        Play.ToBattle("themask", "luchador");
        Play.Queue(Play.P1, "right right west");
        Play.Queue(Play.P2, "left west south");
        // Half a second in, each queue reveals its first move's icon while the later slots still
        // show checkmarks.
        Host.Run(0.5f);
        Assert.True(Play.Shows("ActionQueue1/ActionBox0/icon: action_common_moveright"));
        Assert.True(Play.Shows("ActionQueue2/ActionBox0/icon: action_common_moveleft"));
        Assert.True(Play.Shows("ActionQueue1/ActionBox1/icon: ui_action_checkmark"));
        // Watch runs the whole 500-frame turn and records every melee weapon's z angle at each
        // frame.
        var tempChairAngles = Play.Watch(() => Object.FindObjectsOfType<MeleeWeaponAttack>().Select(item => item.transform.rotation.eulerAngles.z).ToArray());
        // P2's chair, facing left, sweeps its wide arc through angle 0 in front of P2, not the short way behind.
        Assert.Contains(tempChairAngles.SelectMany(item => item), item => System.Math.Cos(item * System.Math.PI / 180) > 0.9);
        // The steps onto platform 2 bounced back; P1's next step took it into P2's chair, P2's defend blocked the punch.
        Assert.Equal((2, 4, 3, 5), (Play.C1.PlatformIndex, Play.C1.Health, Play.C2.PlatformIndex, Play.C2.Health));
        // The pips follow health: P1's bar drops from 5 to 4.
        Assert.Equal((4, 5), (Pips(1), Pips(2)));
        // After the turn the queues are hidden and action selection begins again.
        Assert.False(Play.Shows("ActionQueue"));
        Assert.Equal(BattleState.ActionSelection, Play.Battle.BattleState);

        // The punch is dodged; the grab throws P2 two platforms on while P2's chair hits P1.
        Play.Turn("west east south", "down west south");
        Assert.Equal((2, 3, 4, 4), (Play.C1.PlatformIndex, Play.C1.Health, Play.C2.PlatformIndex, Play.C2.Health));
    }

    [Fact]
    public void KnockoutEndsTheBattleWithTheVictoryPoseAndIgnoresInput()
    {
        Play.ToBattle("pyromancer", "hacker");
        // P1 steps next to P2, whose pillars skip the adjacent platform, and its axe hits for 2 at a time.
        Play.Turn("right west west", "west west west");
        // Two axe hits of 2 each take P2 from 5 to 1.
        Assert.Equal(1, Play.C2.Health);
        Play.Turn("west south south", "west west west");
        Assert.Equal(0, Play.C2.Health);
        // At 0 health the battle ends instead of starting a new turn.
        Assert.Equal(BattleState.BattleEnd, Play.Battle.BattleState);
        Assert.True(Play.Shows("Character1/Sprites/Body: body_victory"));
        Assert.True(Play.Shows("Character2/Sprites/Body: body_defeated"));
        Assert.Equal(0, Pips(2));
        // After the end, input is ignored: shoulder no longer removes P2's last queued action.
        Host.Press(Play.P2, "shoulder");
        Assert.NotNull(Play.C2.GetCurrentAction(2));
    }
}
