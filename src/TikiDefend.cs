/*
 * Totem defend built on CommonDefend. A successful defend hits back by queuing a 1-damage
 * AttackData on the opponent's current platform in the opponent's received attacks. Animate grows
 * a totem sprite one unit in front of the character before running the base defend animation.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TikiDefend : CommonDefend
{
    /// <summary>
    /// Never assigned, so the counter-hit carries the enum's default status.
    /// </summary>
    private StatusEffectType _statusEffectType;
    private float ITEM_POSITION_OFFSET = 1f;
    private int _damage = 1;
    private string _itemName = "item_shield";
    
    public TikiDefend()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Defend;
        IconName = "action_tiki_totem";
    }
    
    public override BaseAction Clone()
    {
        return new TikiDefend();
    }
    
    public override void ProcessSuccess(Character character, Character opponent)
    {
        // Adds to the opponent's AttacksReceived directly rather than to this character's Attacks;
        // base.ProcessSuccess is not called here.
        opponent.AttacksReceived.Add(new AttackData
        {
            PlatformIndex = opponent.PlatformIndex,
            Damage = _damage,
            StatusEffectType = _statusEffectType
        });
    }

    public override void Animate(Character character, List<GameObject> platforms)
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
            // Grows from zero to the character's scale over the base _duration, then is destroyed.
            itemObject.transform
                .DOScale(character.transform.localScale, _duration)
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
