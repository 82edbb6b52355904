/// <summary>
/// Plague doctor cane attack: a normal-tier CommonAttack that differs only in its icon name.
/// </summary>
public class PlagueDoctorAttack : CommonAttack
{
	public PlagueDoctorAttack()
	{
		Tier = BattleActionTier.Normal;
		Type = BattleActionType.Attack;
		IconName = "action_plaguedoctor_cane";
	}

	public override BaseAction Clone()
	{
		return new PlagueDoctorAttack();
	}
}
