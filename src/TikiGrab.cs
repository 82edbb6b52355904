/// <summary>
/// Tiki's grab: a CommonGrab that applies Bleed, shown with a grab icon.
/// </summary>
public class TikiGrab : CommonGrab
{
    public TikiGrab()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Grab;
        IconName = "action_tiki_grab";

        _statusEffectType = StatusEffectType.Bleed;
    }
    
    public override BaseAction Clone()
    {
        return new TikiGrab();
    }
}
