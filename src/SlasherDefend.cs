/*
 * Tombstone defend built on CommonDefend. A successful defend also clears the character's status
 * effects before the base success handling runs. Animate raises a tombstone sprite one unit in
 * front of the character, then hands over to the base defend animation.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SlasherDefend : CommonDefend
{
    protected int _distance = 1;
    protected float _moveDuration = 0.5f;

    private const float ITEM_SCALE = 1f;
    private string _itemName = "item_shield";

    public SlasherDefend()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Defend;
        IconName = "action_slasher_tombstone1";
    }
    
    public override BaseAction Clone()
    {
        return new SlasherDefend();
    }
    
    public override void ProcessSuccess(Character character, Character opponent)
    {
        // Status effects are wiped first; base success handling then runs as for any CommonDefend.
        character.ClearStatusEffects();
        
        base.ProcessSuccess(character, opponent);
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameObject itemPrefab = character.GameObjectLibrary.GetByName(_itemName);
        if (itemPrefab != null)
        {
            // Facing -1 switches to the second tombstone sprite; the change stays on this
            // instance's IconName.
            if (character.Direction == -1)
            {
                IconName = "action_slasher_tombstone2";
            }
            
            // create item
            GameObject itemObject = GameObject.Instantiate<GameObject>(itemPrefab);
            
            SpriteRenderer spriteRenderer = itemObject.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = character.SpriteLibrary.GetByName(IconName);
            
            // set item spawn position
            itemObject.transform.position = new Vector3(
                character.transform.position.x + character.Direction * 1, 
                0f,
                0f
            );
            
            // animate
            itemObject.transform.localScale = Vector3.zero;
            // Grows from zero to the character's scale over the base _duration with an elastic
            // overshoot, then the tombstone is destroyed.
            itemObject.transform
                .DOScale(character.transform.localScale * ITEM_SCALE, _duration)
                .SetEase(Ease.OutElastic)
                .OnComplete(() =>
                {
                    // cleanup
                    GameObject.Destroy(itemObject);
                });
        }
        
        base.Animate(character, platforms);
    }
}
