/*
 * Drives battles through the Play and Host helpers and checks how poison, burn, bleed, cyberworm
 * and invisibility change health, platforms, status flags, action slots, sounds and shown UI. Each
 * test starts with Play.ToBattle, then plays turns from each player's input strings.
 */
using Xunit;

/// <summary>P1 starts on platform 1, P2 on 3; P2's Luchador attacks from 3 miss P1 on 1.</summary>
public class StatusEffectTests
{
    [Fact]
    public void PoisonSparesTheTickItLandsOnThenHurtsOnTheNextTwoAndEnds()
    {
        Play.ToBattle("plaguedoctor", "luchador");
        // Play.Heard collects the sounds played during the turn as text, which the sound
        // assertions below search.
        var tempSounds = Play.Heard(() => Play.Turn("north south south", "west west west"));
        Assert.Equal(3, Play.C2.Health);
        Assert.False(Play.C2.CheckStatusEffect(StatusEffectType.Poison));
        // Splitting on the poison cue gives one more piece than there are cues, so two cues give
        // three pieces and a count of 2.
        Assert.Equal(2, tempSounds.Split("♪ sfx_status_poison").Length - 1);
    }

    [Fact]
    public void BurnHurtsOnAttacksButNotOnMoves()
    {
        Play.ToBattle("pyromancer", "luchador");
        // P2 steps into the flames, steps back, then attacks.
        var tempSounds = Play.Heard(() => Play.Turn("north south south", "left right west"));
        Assert.Equal(4, Play.C2.Health);
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.Burn));
        Assert.Contains("♪ sfx_status_burn", tempSounds);
    }

    [Fact]
    public void BleedHurtsOnMovesButNotOnAttacks()
    {
        Play.ToBattle("slasher", "luchador");
        // P2 steps into the machete, attacks into P1's defend, then steps away.
        Play.Turn("west south south", "left west right");
        // P2 ends on platform 3 because its left and right moves cancel out.
        Assert.Equal((5, 2, 3), (Play.C1.Health, Play.C2.Health, Play.C2.PlatformIndex));
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.Bleed));
    }

    [Fact]
    public void CyberwormDisablesTheFirstActionOfTheNextTurnWhichCannotBeCancelledNorRuns()
    {
        Play.ToBattle("hacker", "luchador");
        Play.Turn("north south south", "left south south");
        Assert.Equal((2, 4), (Play.C2.PlatformIndex, Play.C2.Health));
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.CyberWorm));

        Play.Queue(Play.P2, "right shoulder west shoulder");
        // After the whole input string, the first queued action is disabled and the second slot is
        // still empty.
        Assert.False(Play.C2.GetCurrentAction(0).IsEnabled);
        Assert.Null(Play.C2.GetCurrentAction(1));
        Assert.True(Play.Shows("ActionQueue2/ActionBox0/icon: ui_action_xmark"));
        Play.Turn("south south south", "south south");
        // P2 is still on platform 2, so the disabled first action did not run.
        Assert.Equal(2, Play.C2.PlatformIndex);
        Assert.False(Play.C2.CheckStatusEffect(StatusEffectType.CyberWorm));
        // With the cyberworm gone, a new press fills slot 0 with an enabled action.
        Host.Press(Play.P2, "right");
        Assert.True(Play.C2.GetCurrentAction(0).IsEnabled);
    }

    [Fact]
    public void InvisibleHidesTheFighterAndItsRevealsUntilTheNextTurnsFirstTick()
    {
        Play.ToBattle("ninja", "luchador");
        Play.Queue(Play.P1, "north south south");
        Play.Queue(Play.P2, "south south south");
        // Play.Until gets a check that P1's second slot shows the question-mark icon, while P2's
        // slot below shows its real defend icon.
        Assert.True(Play.Until(() => Play.Shows("ActionQueue1/ActionBox1/icon: ui_action_questionmark")));
        Assert.False(Play.Shows("Character1/Sprites"));
        Assert.True(Play.Shows("ActionQueue2/ActionBox1/icon: action_common_defend"));
        // Advances ten seconds of host time before the status is read.
        Host.Run(10f);
        Assert.True(Play.C1.CheckStatusEffect(StatusEffectType.Invisible));

        Play.Turn("south south south", "south south south");
        Assert.False(Play.C1.CheckStatusEffect(StatusEffectType.Invisible));
        // The body sprite shows again once invisibility has ended.
        Assert.True(Play.Shows("Character1/Sprites/Body: body_idle"));
    }
}
