/*
 * Ninja Izuna drop grab. ProcessIntent switches the action to the special tier while the character
 * is Invisible, then registers a GrabData for each in-range platform ahead. When an opponent was
 * grabbed, Animate moves the opponent's PlatformIndex to the clamped throw platform and hops the
 * character half a platform forward. It then raises both fighters, drops them upside down, and
 * returns the character while throwing the opponent. Otherwise it plays a single in-place hop.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class NinjaGrab : CommonGrab
{
	protected float _izunaDropHeight = 2f;
	protected float _izunaDropDuration = 0.5f;

	public NinjaGrab()
	{
		Tier = BattleActionTier.Normal;
		Type = BattleActionType.Grab;
		IconName = "action_ninja_izunadrop";
		
		_damage = 2;
	}

	public override BaseAction Clone()
	{
		return new NinjaGrab();
	}
	
	public override void ProcessIntent(Character character, Character opponent)
	{
		if (character.CheckStatusEffect(StatusEffectType.Invisible))
		{
			// Tier is changed on this instance and is not reset anywhere in this class.
			Tier = BattleActionTier.Special;
		}
		
		for (int i = 0; i < _range; i++)
		{
			// i = 0 targets the next platform ahead. Grab indices outside the arena are skipped,
			// while throw indices are clamped into 0 to NUM_PLATFORMS - 1.
			int grabPlatformIndex = character.PlatformIndex + character.Direction * (i + 1);
			int throwPlatformIndex = Mathf.Clamp(character.PlatformIndex + character.Direction * (i + _throwDistance), 0, Consts.NUM_PLATFORMS - 1);
			if (grabPlatformIndex >= 0 && grabPlatformIndex < Consts.NUM_PLATFORMS)
			{
				character.Grabs.Add(new GrabData() { GrabPlatformIndex = grabPlatformIndex, ThrowPlatformIndex = throwPlatformIndex, Damage = _damage, StatusEffectType = _statusEffectType });
			}
		}
	}

	public override void Animate(Character character, List<GameObject> platforms)
	{
		GameManager.Instance.SoundManager.PlaySound("sfx_grab");
		if (_opponent != null)
		{
			Vector3 originalPosition = character.transform.position;
			Vector3 centerPosition = new Vector3(character.transform.position.x + character.Direction * Consts.PLATFORM_WIDTH * 0.5f, 0, 0);
			_opponent.PlatformIndex = Mathf.Clamp(character.PlatformIndex + character.Direction * _throwDistance, 0, Consts.NUM_PLATFORMS - 1);
			Vector3 throwPosition = new Vector3(platforms[_opponent.PlatformIndex].transform.position.x, 0, 0);

			Sequence sequence = DOTween.Sequence();
			sequence.Append(character.transform.DOJump(centerPosition, _hopHeight * 0.5f, 1, _hopDuration * 0.5f).OnStart(() =>
			{
				character.SpriteChanger.Change("grab");
			}).SetEase(Ease.OutCirc));
			// DOMoveY changes only height, so both fighters keep their x positions while rising to
			// 2 units over 0.5 seconds.
			sequence.Append(character.transform.DOMoveY(_izunaDropHeight, _izunaDropDuration).OnStart(() =>
			{
				character.SpriteChanger.Change("attack_upward");
				GameManager.Instance.SoundManager.PlaySound("sfx_grab_success");
			}).SetEase(Ease.OutQuad)).Join(_opponent.transform.DOMoveY(_izunaDropHeight, _izunaDropDuration).OnStart(() =>
			{
				_opponent.SpriteChanger.Change("hurt");
			}).SetEase(Ease.OutQuad));
			// Both fighters flip upside down, using a negative y scale, as the drop to ground
			// height starts.
			sequence.Append(character.transform.DOMoveY(0, _izunaDropDuration).OnStart(() =>
			{
				character.transform.localScale = new Vector3(character.Direction, -1, 1);
			}).SetEase(Ease.InQuad)).Join(_opponent.transform.DOMoveY(0, _izunaDropDuration).OnStart(() =>
			{
				_opponent.transform.localScale = new Vector3(_opponent.Direction, -1, 1);
			}).SetEase(Ease.InQuad));
			sequence.Append(character.transform.DOJump(originalPosition, _hopHeight * 0.5f, 1, _hopDuration).OnStart(() =>
			{
				character.SpriteChanger.Change("grab_throw");
				// The character's scale is restored at the start of the return hop. The opponent's
				// scale is restored only when the whole sequence completes.
				character.transform.localScale = new Vector3(character.Direction, 1, 1);
			}).SetEase(Ease.InCirc).OnComplete(character.CheckForHurt)).Join(_opponent.transform.DOJump(throwPosition, _thrownHeight, 1, _thrownDuration).SetEase(Ease.InCirc)).OnComplete(() => 
			{
				_opponent.transform.localScale = new Vector3(_opponent.Direction, 1, 1);
				_opponent.CheckForHurt();
			});
		}
		else
		{
			character.SpriteChanger.Change("grab");
			character.transform.DOJump(character.transform.position, _hopHeight, 1, _hopDuration).SetEase(Ease.InCirc).OnComplete(character.CheckForHurt);
		}
	}
}
