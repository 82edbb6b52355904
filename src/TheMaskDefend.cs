/*
 * Spin defend that, on success, steps The Mask one platform backward and shows a large spin
 * sprite. ProcessSuccess updates PlatformIndex before the base handling. Animate plays the success
 * or plain defend sound and spawns the sprite only when _isSuccess is set. It then jumps the
 * character to whatever platform PlatformIndex now names and runs the hurt check on landing.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TheMaskDefend : CommonDefend
{
    private const float ITEM_POSITION_OFFSET = 0f;
    private const float ITEM_SCALE = 4f;

    protected int _distance = 1;
    protected float _moveHeight = 0.25f;
    protected float _moveDuration = 0.25f;
    
    private string _itemName = "item_shield";
    
    public TheMaskDefend()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Defend;
        IconName = "action_themask_spin";
    }
    
    public override BaseAction Clone()
    {
        return new TheMaskDefend();
    }
    
    public override void ProcessSuccess(Character character, Character opponent)
    {
        // Moves against Direction by _distance and clamps to the board: from platform 0 facing +1
        // the result -1 clamps to 0, so the character stays put.
        character.PlatformIndex = Mathf.Clamp(character.PlatformIndex - character.Direction * _distance, 0, Consts.NUM_PLATFORMS - 1);
        
        base.ProcessSuccess(character, opponent);
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound(_isSuccess ? "sfx_defend_success" : "sfx_defend", 1f);

        if (_isSuccess)
        {
            GameObject itemPrefab = character.GameObjectLibrary.GetByName(_itemName);
            if (itemPrefab != null)
            {
                // create item
                GameObject itemObject = GameObject.Instantiate<GameObject>(itemPrefab);
                
                SpriteRenderer spriteRenderer = itemObject.GetComponent<SpriteRenderer>();
                spriteRenderer.sprite = character.SpriteLibrary.GetByName(IconName);

                // set item spawn position
                itemObject.transform.position = new Vector3(
                    character.transform.position.x + character.Direction * ITEM_POSITION_OFFSET, 
                    0f,
                    0f
                );
                
                // animate
                itemObject.transform.localScale = Vector3.zero;
                // Grows from zero to four times the character's scale over the base _duration,
                // then is destroyed.
                itemObject.transform
                    .DOScale(character.transform.localScale * ITEM_SCALE, _duration)
                    .SetEase(Ease.OutElastic)
                    .OnComplete(() =>
                    {
                        // cleanup
                        GameObject.Destroy(itemObject);
                    });
            }
        }
        
        // move too
        character.SpriteChanger.Change("defend");

        // Uses the possibly updated PlatformIndex, so after a failed defend this is a jump back
        // onto the current platform.
        Vector3 targetPosition = new Vector3(platforms[character.PlatformIndex].transform.position.x, 0f, 0f);
        
        // Takes the place of the base defend animation; the 0.25 high, 0.25 s jump ends with
        // CheckForHurt.
        character.transform
            .DOJump(targetPosition, _moveHeight, 1, _moveDuration)
            .SetEase(Ease.InCirc)
            .OnComplete(character.CheckForHurt);
    }
}
