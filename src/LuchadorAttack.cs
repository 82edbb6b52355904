/// <summary>
/// Luchador chair attack: a normal-tier CommonAttack that differs only in its icon.
/// </summary>
public class LuchadorAttack : CommonAttack
{
	public LuchadorAttack()
	{
		Tier = BattleActionTier.Normal;
		Type = BattleActionType.Attack;
		IconName = "action_luchador_chair";
	}

	public override BaseAction Clone()
	{
		return new LuchadorAttack();
	}
}
