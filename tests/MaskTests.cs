using Xunit;

/// <summary>Each mask's own moves, as they differ from the common ones. P1 starts on platform 1, P2 on 3.</summary>
public class MaskTests
{
    [Fact]
    public void HackerFirewallSwapsPlacesPillarsSkipTheNextPlatformWormDisablesButNotItsJump()
    {
        Play.ToBattle("hacker", "hacker");
        // Firewall against P2's pillar swaps them; P1 steps next to P2 into its worm; P1's pillar skips the adjacent P2.
        Play.Turn("south left west", "west north south");
        Assert.Equal((2, 4, 1, 5), Play.State());
        Assert.True(Play.C1.CheckStatusEffect(StatusEffectType.CyberWorm));

        Host.Press(Play.P1, "up");
        Assert.True(Play.C1.GetCurrentAction(0).IsEnabled);
        Assert.True(Play.Shows("ActionQueue1/ActionBox0/icon: ui_action_checkmark"));
    }

    [Fact]
    public void LuchadorSuplexThrowsBehindOrSwapsAtTheRowEndAndPiledriverDealsTwo()
    {
        Play.ToBattle("luchador", "hacker");
        // On platform 0 the suplex would throw onto P1's own platform, so P1 steps forward; the piledriver's throw stays on the row.
        Play.Turn("left north east", "left left west");
        Assert.Equal((1, 5, 0, 2), Play.State());
        Play.Turn("north south south", "west west west");
        Assert.Equal((1, 5, 2, 1), Play.State());
    }

    [Fact]
    public void NinjaSmokeBombMakesKatanaUndodgeableIzunaDropDealsTwoAndLogTeleportsPastTheAttacker()
    {
        Play.ToBattle("ninja", "hacker");
        Play.Turn("north west east", "left down west");
        Assert.Equal((1, 5, 3, 1), Play.State());
        Assert.True(Play.C1.CheckStatusEffect(StatusEffectType.Invisible));
        Play.Turn("south south south", "west west west");
        Assert.Equal((4, 5, 3, 1), Play.State());
    }

    [Fact]
    public void PlagueDoctorPotionPoisonsTwoAheadWithoutDamageAndItsGlovePoisons()
    {
        Play.ToBattle("plaguedoctor", "luchador");
        // Poison from the potion hurts on the second tick; the grab's poison restarts it, so the third tick does not hurt.
        Play.Turn("north right east", "west south west");
        Assert.Equal((2, 4, 4, 3), Play.State());
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.Poison));
    }

    [Fact]
    public void PyromancerFlamethrowerBurnsWithoutDamageAxeDealsTwoAndGloveBurns()
    {
        Play.ToBattle("pyromancer", "luchador");
        // P2's step into P1 bounces back into the axe; the burn from the flames ends at the next turn's first tick.
        Play.Turn("north right west", "west south left");
        Assert.Equal((2, 5, 3, 3), Play.State());
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.Burn));
        Play.Turn("south east south", "south west south");
        Assert.Equal((2, 4, 4, 2), Play.State());
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.Burn));
    }

    [Fact]
    public void SlasherTeleportsBehindMacheteDealsTwoAndBleedsTombstoneClearsItsEffects()
    {
        Play.ToBattle("slasher", "tiki");
        // Behind P2, P1 is burned by the torch, then hurt by the burn when it attacks, then the tombstone clears the burn.
        Play.Turn("north west south", "west right west");
        Assert.Equal((4, 4, 3, 3), Play.State());
        Assert.False(Play.C1.CheckStatusEffect(StatusEffectType.Burn));
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.Bleed));
    }

    [Fact]
    public void TheMaskPunchReachesTwoSpinStepsBackAndAnvilDealsThreeThreeAhead()
    {
        Play.ToBattle("themask", "themask");
        Play.Turn("west south north", "west west west");
        Assert.Equal((0, 4, 3, 1), Play.State());
    }

    [Fact]
    public void TikiGrabBleedsTotemHitsBackBlowdartPoisonsAndTorchBurnsWithoutDamage()
    {
        Play.ToBattle("tiki", "hacker");
        Play.Turn("east south north", "left west west");
        Assert.Equal((1, 4, 3, 3), Play.State());
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.Bleed) && Play.C2.CheckStatusEffect(StatusEffectType.Poison));
        // Two poison ticks hurt; the torch adds no damage.
        Play.Turn("right west south", "west west south");
        Assert.Equal((2, 4, 3, 1), Play.State());
        Assert.True(Play.C2.CheckStatusEffect(StatusEffectType.Burn));
    }
}
