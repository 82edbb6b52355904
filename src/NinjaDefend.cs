/*
 * Ninja log defense. On success, the character reappears on a platform beside the opponent,
 * scaling up from zero while a shield sprite drops and is destroyed. ProcessSuccess computes that
 * platform before calling the base, so Animate only reads it. A failed defense uses CommonDefend's
 * animation.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class NinjaDefend : CommonDefend
{
	private const float ITEM_POSITION_OFFSET = 0.75f;
	
	private int _targetPlatformIndex;
		
	private string _itemName = "item_shield";
	
	public NinjaDefend()
	{
		Tier = BattleActionTier.Normal;
		Type = BattleActionType.Defend;
		IconName = "action_ninja_log";
	}

	public override BaseAction Clone()
	{
		return new NinjaDefend();
	}

	public override void ProcessSuccess(Character character, Character opponent)
	{
		// Normally the character lands one step past the opponent. At an arena edge there is no
		// room, so it lands one step back instead: an opponent on platform 0 with Direction -1
		// gives 0 - (-1) = 1.
		_targetPlatformIndex = opponent.PlatformIndex == 0 || opponent.PlatformIndex == Consts.NUM_PLATFORMS - 1 ? opponent.PlatformIndex - character.Direction : opponent.PlatformIndex + character.Direction;
		_targetPlatformIndex = Mathf.Clamp(_targetPlatformIndex, 0, Consts.NUM_PLATFORMS - 1);
		base.ProcessSuccess(character, opponent);
	}
	
	public override void Animate(Character character, List<GameObject> platforms)
	{
		if (_isSuccess)
		{
			GameManager.Instance.SoundManager.PlaySound(_isSuccess ? "sfx_defend_success" : "sfx_defend");
			GameObject itemTemplate = character.GameObjectLibrary.GetByName(_itemName);
			if (itemTemplate != null)
			{
				GameObject itemObject = GameObject.Instantiate(itemTemplate);
				itemObject.GetComponent<SpriteRenderer>().sprite = character.SpriteLibrary.GetByName(IconName);
				itemObject.transform.position = new Vector3(character.transform.position.x, ITEM_POSITION_OFFSET, 0);
				itemObject.transform.DOMoveY(Consts.GROUND_YPOS, _duration).SetEase(Ease.InCirc).OnComplete(() =>
				{
					GameObject.Destroy(itemObject);
				});	
			}
			
			character.SpriteChanger.Change("defend");
			// The logical platform is updated before the position is snapped, so the platforms
			// lookup on the next line uses the new index.
			character.PlatformIndex = _targetPlatformIndex;
			// Scale starts at zero and tweens to (Direction, 1, 1), which makes the character
			// appear and restores its facing in one tween.
			character.transform.localScale = Vector3.zero;
			character.transform.position = new Vector3(platforms[character.PlatformIndex].transform.position.x, 0, 0);
			character.transform.DOScale(new Vector3(character.Direction, 1, 1), _duration).SetEase(Ease.OutCirc).OnComplete(character.CheckForHurt);
		}
		else
		{
			base.Animate(character, platforms);
		}
	}
}
