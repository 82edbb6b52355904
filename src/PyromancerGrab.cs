/// <summary>
/// Pyromancer's normal grab: a CommonGrab that applies Burn, shown with a glove icon.
/// </summary>
public class PyromancerGrab : CommonGrab
{
    public PyromancerGrab()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Grab;
        IconName = "action_pyromancer_glove";

        _statusEffectType = StatusEffectType.Burn;
    }
    
    public override BaseAction Clone()
    {
        return new PyromancerGrab();
    }
}
