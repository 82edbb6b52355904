/*
 * Luchador jump that can collide with the opponent. ProcessConflict either pushes the opponent
 * back one platform or, when the opponent is at an arena edge, bounces the character back and sets
 * damage to 2. In both cases it queues a GrabData on the opponent. Animate takes one of three
 * paths: a plain jump when no opponent was recorded, a jump followed by the opponent's knockback,
 * or an overshooting jump that bounces back to the character's platform.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class LuchadorJump : CommonJump
{
	protected int _damage = 1;
	protected int _pushbackDistance = 1;
	protected StatusEffectType _statusEffectType;
	private Character _opponent;
	
	public LuchadorJump()
	{
		IconName = "action_luchador_jump";
	}
	
	public override BaseAction Clone()
	{
		return new LuchadorJump();
	}
	
	public override void ProcessConflict(Character character, Character opponent)
	{
		_opponent = opponent;
		_direction = character.Direction;
		// An opponent at an edge cannot be pushed, so the character lands one step short of
		// _targetPlatformIndex. For example, target 0 with Direction -1 gives 0 - (-1) = 1.
		if (opponent.PlatformIndex == 0 || opponent.PlatformIndex == Consts.NUM_PLATFORMS - 1)
		{
			_isBouncingBack = true;
			_damage = 2;
			character.PlatformIndex = Mathf.Clamp(_targetPlatformIndex - _direction, 0, Consts.NUM_PLATFORMS - 1);
		}
		else
		{
			// Subtracting the opponent's own Direction moves it away from the side it faces.
			opponent.PlatformIndex -= opponent.Direction * _pushbackDistance;
		}
		opponent.GrabsReceived.Add(new GrabData() { GrabPlatformIndex = character.PlatformIndex, ThrowPlatformIndex = opponent.PlatformIndex, Damage = _damage, StatusEffectType = _statusEffectType });
	}

	public override void Animate(Character character, List<GameObject> platforms)
	{
		PlayVisualsAndSounds(character);
		
		// Unity's implicit bool test on a Character is false when ProcessConflict never set
		// _opponent.
		if (!_opponent)
		{
			Vector3 targetMovePosition = new Vector3(platforms[_targetPlatformIndex].transform.position.x, 0, 0);
			character.transform.DOJump(targetMovePosition, _moveHeight, 1, _moveDuration).SetEase(Ease.InCirc).OnComplete(character.CheckForHurt);
		}
		else if (!_isBouncingBack)
		{
			_opponent.IsAnimating = true;
			Vector3 targetMovePosition = new Vector3(platforms[_targetPlatformIndex].transform.position.x, 0, 0);
			Vector3 targetBounceBackPosition = new Vector3(platforms[_opponent.PlatformIndex].transform.position.x, 0, 0);
			DOTween.Sequence().Append(character.transform.DOJump(targetMovePosition, _moveHeight, 1, _moveDuration).SetEase(Ease.InCirc).OnComplete(character.CheckForHurt)).Append(_opponent.transform.DOJump(targetBounceBackPosition, _bounceBackHeight, 1, _bounceBackDuration).SetEase(Ease.OutCirc).OnComplete(_opponent.CheckForHurt));
		}
		else
		{
			_opponent.IsAnimating = true;
			// Overshooting by _halfStepAmount makes the character visibly reach the opponent
			// before jumping back to its clamped platform.
			Vector3 targetMovePosition = new Vector3(platforms[_targetPlatformIndex].transform.position.x + _direction * _halfStepAmount, 0, 0);
			Vector3 targetBounceBackPosition = new Vector3(platforms[character.PlatformIndex].transform.position.x, 0, 0);
			DOTween.Sequence().Append(character.transform.DOJump(targetMovePosition, _moveHeight, 1, _moveDuration).SetEase(Ease.InCirc)).Append(character.transform.DOJump(targetBounceBackPosition, _bounceBackHeight, 1, _bounceBackDuration).SetEase(Ease.OutCirc)).OnComplete(() =>
			{
				character.CheckForHurt();
				_opponent.CheckForHurt();
			});
		}
	}
}
