/*
 * Ninja smoke bomb. ProcessIntent adds a zero-damage entry carrying the Invisible status effect to
 * the character's own AttacksReceived list instead of applying the effect directly. Animate plays
 * a sound, drops an item sprite to ground level and destroys it, then hops the character in place
 * before CheckForHurt.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class NinjaSpecial : BaseAction
{
	private StatusEffectType _statusEffectType = StatusEffectType.Invisible;
	
	private string _itemName = "item_ranged_weapon";
	
	protected float _hopHeight = 0.5f;
	protected float _hopDuration = 0.25f;
	private float _dropDuration = 0.5f;

	public NinjaSpecial()
	{
		Tier = BattleActionTier.Special;
		Type = BattleActionType.MoveRelative;
		IconName = "action_ninja_smokebomb";
		_statusEffectType = StatusEffectType.Invisible;
	}
	
	public override BaseAction Clone()
	{
		return new NinjaSpecial();
	}

	public override void ProcessIntent(Character character, Character opponent)
	{
		character.AttacksReceived.Add(new AttackData() { PlatformIndex = character.PlayerIndex, Damage = 0, StatusEffectType = _statusEffectType });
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
			// The item starts at the character's position and falls over _dropDuration, which at
			// 0.5 seconds is twice the hop time.
			itemObject.transform.DOMoveY(Consts.GROUND_YPOS, _dropDuration).SetEase(Ease.InOutQuad).OnComplete(() =>
			{
				GameObject.Destroy(itemObject);
			});	
		}
		
		character.SpriteChanger.Change("special");
		character.transform.DOJump(character.transform.position, _hopHeight, 1, _hopDuration).SetEase(Ease.InCirc).OnComplete(() =>
		{
			character.CheckForHurt();
		});
	}
}
