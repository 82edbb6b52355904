/// <summary>
/// Slasher's normal attack: a CommonAttack with 2 damage that also inflicts Bleed, shown with a
/// machete icon.
/// </summary>
public class SlasherAttack : CommonAttack
{
    public SlasherAttack()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Attack;
        
        _damage = 2;
        _statusEffectType = StatusEffectType.Bleed;
        
        IconName = "action_slasher_machete";
    }
    
    public override BaseAction Clone()
    {
        return new SlasherAttack();
    }
}
