/// <summary>
/// Pyromancer's normal attack: a CommonAttack with 2 damage and an axe icon, with targeting and
/// animation left to the base.
/// </summary>
public class PyromancerAttack : CommonAttack
{
    public PyromancerAttack()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Attack;
        IconName = "action_pyromancer_axe";
        
        _damage = 2;
    }
    
    public override BaseAction Clone()
    {
        return new PyromancerAttack();
    }
}
