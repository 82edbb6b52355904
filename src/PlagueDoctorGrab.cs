/// <summary>
/// Plague doctor glove grab: a normal-tier CommonGrab that sets its grab status effect to Poison.
/// </summary>
public class PlagueDoctorGrab : CommonGrab
{
	public PlagueDoctorGrab()
	{
		Tier = BattleActionTier.Normal;
		Type = BattleActionType.Grab;
		IconName = "action_plaguedoctor_glove";
		_statusEffectType = StatusEffectType.Poison;
	}

	public override BaseAction Clone()
	{
		return new PlagueDoctorGrab();
	}
}
