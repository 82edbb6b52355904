/*
 * Ninja katana attack dealing 2 damage. ProcessIntent raises its tier to Special while the
 * character is Invisible, then runs CommonAttack's intent.
 */
using DG.Tweening;
using UnityEngine;

public class NinjaAttack : CommonAttack
{
	public NinjaAttack()
	{
		Tier = BattleActionTier.Normal;
		Type = BattleActionType.Attack;
		IconName = "action_ninja_katana";
		_damage = 2;
	}

	public override BaseAction Clone()
	{
		return new NinjaAttack();
	}

	public override void ProcessIntent(Character character, Character opponent)
	{
		if (character.CheckStatusEffect(StatusEffectType.Invisible))
		{
			Tier = BattleActionTier.Special;
		}
		base.ProcessIntent(character, opponent);
	}
}
