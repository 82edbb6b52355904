/*
 * Luchador piledriver grab. ProcessIntent registers a GrabData for each platform within _range
 * ahead. Animate has two paths, chosen by whether _opponent is set. On a hit, the opponent's
 * PlatformIndex is moved to the clamped throw platform first. A DOTween sequence then hops the
 * character forward, lifts both fighters together with the opponent upside down, and returns the
 * character while throwing the opponent. On a miss, the character just hops in place.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class LuchadorGrab : CommonGrab
{
	protected float _piledriverHeight = 2.0f;
	protected float _piledriverDuration = 0.5f;

	public LuchadorGrab()
	{
		Tier = BattleActionTier.Normal;
		Type = BattleActionType.Grab;
		IconName = "action_luchador_piledriver";
		
		_damage = 2;
	}

	public override BaseAction Clone()
	{
		return new LuchadorGrab();
	}
	
	public override void ProcessIntent(Character character, Character opponent)
	{
		for (int i = 0; i < _range; i++)
		{
			// Grab platforms start one step ahead, so i = 0 gives PlatformIndex + Direction. Grabs
			// past either end of the arena are skipped, while the throw index is clamped so it
			// always names a real platform.
			int grabPlatformIndex = character.PlatformIndex + character.Direction * (i + 1);
			// Example: with PlatformIndex 5, Direction 1 and i 0, the throw index is 5 +
			// _throwDistance, clamped to the range 0 to NUM_PLATFORMS - 1.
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
			// Half a platform width ahead is the midpoint between this platform and the next one,
			// where the lift happens.
			Vector3 centerPosition = new Vector3(character.transform.position.x + character.Direction * Consts.PLATFORM_WIDTH * 0.5f, 0, 0);
			// The logical position is set before any tween runs, so the platforms lookup on the
			// next line reads the landing platform.
			_opponent.PlatformIndex = Mathf.Clamp(character.PlatformIndex + character.Direction * _throwDistance, 0, Consts.NUM_PLATFORMS - 1);
			Vector3 throwPosition = new Vector3(platforms[_opponent.PlatformIndex].transform.position.x, 0, 0);
			
			Sequence sequence = DOTween.Sequence();
			sequence.Append(character.transform.DOJump(centerPosition, _hopHeight * 0.5f, 1, _hopDuration * 0.5f).OnStart(() =>
			{
				character.SpriteChanger.Change("grab");
			}).SetEase(Ease.OutCirc));
			// Join runs the opponent's lift in parallel with the character's. The negative y scale
			// shows the opponent upside down during the lift.
			sequence.Append(character.transform.DOJump(centerPosition, _piledriverHeight, 1, _piledriverDuration).OnStart(() =>
			{
				character.SpriteChanger.Change("attack_upward");
				GameManager.Instance.SoundManager.PlaySound("sfx_grab_success");
			}).SetEase(Ease.InOutSine)).Join(_opponent.transform.DOJump(_opponent.transform.position, _piledriverHeight, 1, _piledriverDuration).OnStart(() =>
			{
				_opponent.SpriteChanger.Change("hurt");
				_opponent.transform.localScale = new Vector3(_opponent.Direction, -1, 1);
			}).SetEase(Ease.InOutSine));
			// The final OnComplete is attached to the whole sequence. The opponent's scale is
			// therefore restored, and its CheckForHurt runs, only after both the return hop and
			// the throw finish.
			sequence.Append(character.transform.DOJump(originalPosition, _hopHeight * 0.5f, 1, _hopDuration).OnStart(() =>
			{
				character.SpriteChanger.Change("grab_throw");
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
