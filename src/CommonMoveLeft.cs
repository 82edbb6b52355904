/*
 * Step movement shared by left, right and jump actions. ProcessIntent changes the character's
 * platform index at once and remembers the target. ProcessConflict pulls the character one
 * platform back if the move collided. Animate then tweens to the target or plays a bounce-back,
 * calling CheckForHurt at the end. Animate indexes platforms with _targetPlatformIndex, which
 * starts at -1, so ProcessIntent must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CommonMoveLeft : BaseAction
{
    protected bool _isBouncingBack = false;
    protected bool _isMoving = false;

    protected int _direction = -1;
    protected int _distance = 1;
    protected int _targetPlatformIndex = -1;

    protected float _moveHeight = 1f * 0.25f;
    protected float _moveDuration = 1f * 0.25f;

    protected float _halfStepAmount = 0.25f;
    protected float _bounceBackHeight = 0.2f;
    protected float _bounceBackDuration = 0.2f;

    public CommonMoveLeft()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.MoveLeft;
        IconName = "action_common_moveleft";
    }

    public override BaseAction Clone()
    {
        return new CommonMoveLeft();
    }

    public override void ProcessIntent(Character character, Character opponent)
    {
        // The target is clamped to the board. From platform 0 with direction -1 the target is 0,
        // equal to the current index, so _isMoving stays false and a later conflict does nothing.
        _targetPlatformIndex = Mathf.Clamp(character.PlatformIndex + (_distance * _direction), 0, Consts.NUM_PLATFORMS - 1);

        if (character.PlatformIndex != _targetPlatformIndex)
        {
            character.PlatformIndex = _targetPlatformIndex;
            _isMoving = true;
        }
    }

    public override void ProcessConflict(Character character, Character opponent)
    {
        // Only a real move can bounce back, and only once per instance. The character ends one
        // platform short of the target: a jump from 3 facing +1 targets 5 and bounces back to 4.
        if (_isMoving && !_isBouncingBack)
        {
            _isBouncingBack = true;
            character.PlatformIndex = Mathf.Clamp(_targetPlatformIndex - (_direction), 0, Consts.NUM_PLATFORMS - 1);
        }
    }

    public override void Animate(Character character, System.Collections.Generic.List<GameObject> platforms)
    {
        PlayVisualsAndSounds(character);

        if (!_isBouncingBack)
        {
            Vector3 platformPos = new Vector3(platforms[_targetPlatformIndex].transform.position.x, 0, 0);

            character.transform
                .DOJump(platformPos, _moveHeight, 1, _moveDuration)
                .SetEase(Ease.InCirc)
                .OnComplete(() =>
                {
                    _isMoving = false;
                    character.CheckForHurt();
                });
        }
        else
        {
            // The first hop ends _halfStepAmount past the target platform's x in the move
            // direction. A small hop then returns the character to the platform now in
            // character.PlatformIndex.
            Vector3 intermediatePos = new Vector3(platforms[_targetPlatformIndex].transform.position.x + (_direction * _halfStepAmount), 0, 0);
            Vector3 finalPos = new Vector3(platforms[character.PlatformIndex].transform.position.x, 0, 0);

            Sequence sequence = DOTween.Sequence();

            sequence.Append(character.transform
                .DOJump(intermediatePos, _moveHeight, 1, _moveDuration)
                .SetEase(Ease.InCirc));

            sequence.Append(character.transform
                .DOJump(finalPos, _bounceBackHeight, 1, _bounceBackDuration)
                .SetEase(Ease.OutCirc));

            sequence.OnComplete(() =>
            {
                _isMoving = false;
                character.CheckForHurt();
            });
        }
    }

    protected virtual void PlayVisualsAndSounds(Character character)
    {
        character.SpriteChanger.Change("attack_forward");
        GameManager.Instance.SoundManager.PlaySound("sfx_move", 1);
    }
}
