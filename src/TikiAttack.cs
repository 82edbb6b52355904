/// <summary>
/// Tiki's torch attack: a CommonAttack that deals no damage and only applies Burn.
/// </summary>
public class TikiAttack : CommonAttack
{
    public TikiAttack()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Attack;
        IconName = "action_tiki_torch";
        
        _damage = 0;
        _statusEffectType = StatusEffectType.Burn;
    }
    
    public override BaseAction Clone()
    {
        return new TikiAttack();
    }
}
