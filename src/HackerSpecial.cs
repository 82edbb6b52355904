/*
 * Hacker special attack. In ProcessIntent it queues one AttackData for each platform from
 * _minRange to _maxRange ahead in the facing direction, and each attack carries _damage and the
 * CyberWorm status effect. Animate plays a sound and sends a projectile sprite forward, destroying
 * it when its tween ends, while the character hops in place.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HackerSpecial : BaseAction
{
	private const float HOP_HEIGHT = 0.5f;
	private const float HOP_DURATION = 0.25f;

	private const float SHOOT_DISTANCE = 2.5f;
	private const float SHOOT_DURATION = 0.65f;
	private int _damage = 1;
	
	private int _minRange = 1;
	private int _maxRange = 1;

	private StatusEffectType _statusEffectType = StatusEffectType.CyberWorm;

	private string _itemName = "item_ranged_weapon";
	
	public HackerSpecial()
	{
		Tier = BattleActionTier.Special;
		Type = BattleActionType.Attack;
		IconName = "action_hacker_worm";
	}

	public override BaseAction Clone()
	{
		return new HackerSpecial();
	}
	
	public override void ProcessIntent(Character character, Character opponent)
	{
		// With both range bounds at 1 the loop runs once. For example, PlatformIndex 2 and
		// Direction 1 give a single attack on platform 3.
		for (int i = _minRange; i <= _maxRange; i++)
		{
			int index = character.PlatformIndex + character.Direction * i;
			character.Attacks.Add(new AttackData() { PlatformIndex = index, Damage = _damage, StatusEffectType = _statusEffectType });
		}
	}
	
	public override void Animate(Character character, List<GameObject> platforms)
	{
		GameManager.Instance.SoundManager.PlaySound("sfx_special");
		GameObject itemTemplate = character.GameObjectLibrary.GetByName(_itemName);
		if (itemTemplate != null)
		{
			GameObject itemObject = GameObject.Instantiate(itemTemplate);
			itemObject.GetComponent<SpriteRenderer>().sprite = character.SpriteLibrary.GetByName(IconName);
			itemObject.transform.position = character.transform.position;
			itemObject.transform.localScale = character.transform.localScale;
			// Travel distance scales with _maxRange: 1 * 2.5 gives 2.5 world units along x in the
			// facing direction, covered in 0.65 seconds.
			itemObject.transform.DOMoveX(character.transform.position.x + character.Direction * _maxRange * SHOOT_DISTANCE, SHOOT_DURATION).OnComplete(() =>
			{
				GameObject.Destroy(itemObject);
			});	
		}
		
		character.SpriteChanger.Change("special");
		// Jumping to its own position makes one in-place hop, and CheckForHurt runs only after
		// landing.
		character.transform.DOJump(character.transform.position, HOP_HEIGHT, 1, HOP_DURATION).SetEase(Ease.InCirc).OnComplete(character.CheckForHurt);
	}
}
