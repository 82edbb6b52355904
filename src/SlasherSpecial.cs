/*
 * Teleport special built on CommonMoveLeft. ProcessIntent moves the slasher's platform next to the
 * opponent, ProcessConflict undoes that move while it is still pending, and Animate shrinks the
 * character away, places it on the new platform and grows it back. _isMoving links the three: set
 * on intent, checked on conflict, cleared when the animation ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SlasherSpecial : CommonMoveLeft
{
    /// <summary>
    /// Platform held before teleporting, restored by ProcessConflict.
    /// </summary>
    private int _startPlatformIndex;
    
    public SlasherSpecial()
    {
        Tier = BattleActionTier.Special;
        Type = BattleActionType.MoveRelative;
        
        IconName = "action_slasher_teleport";
    }

    public override BaseAction Clone()
    {
        return new SlasherSpecial();
    }
    
    public override void ProcessIntent(Character character, Character opponent)
    {
        _startPlatformIndex = character.PlatformIndex;
        _direction = character.Direction;
        _isMoving = true;
        
        // teleport next to the opponent and check bounds
        character.PlatformIndex = opponent.PlatformIndex == 0 || opponent.PlatformIndex == Consts.NUM_PLATFORMS - 1
            ? opponent.PlatformIndex - _direction
            : opponent.PlatformIndex + _direction;
        
        // Keeps the result on the board: opponent on 0 with Direction +1 gives -1, clamped to 0.
        character.PlatformIndex = Mathf.Clamp(character.PlatformIndex, 0, Consts.NUM_PLATFORMS - 1);
    }
    
    public override void ProcessConflict(Character character, Character opponent)
    {
        if (_isMoving)
        {
            character.PlatformIndex = _startPlatformIndex;
        }
    }
    
    public override void Animate(Character character, List<GameObject> platforms)
    {
        DOTween.Sequence()
            // shrink slasher away
            .Append(
                character.transform
                    .DOScale(Vector3.zero, _moveDuration)
                    .SetEase(Ease.InBack)
            )
            // set position
            .AppendCallback(() =>
            {
                character.transform.position = new Vector3(
                    platforms[character.PlatformIndex].transform.position.x,
                    0,
                    0
                );
            })
            // grow slasher back again
            .Append(
                character.transform
                    .DOScale(new Vector3(character.Direction, 1f, 1f), _moveDuration)
                    .SetEase(Ease.OutBack)
            )
            // check for hurt
            .OnComplete(() =>
            {
                _isMoving = false;
                character.CheckForHurt();
            });
    }
}
