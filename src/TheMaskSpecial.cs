/*
 * Anvil special: a single 3-damage hit on the platform exactly three steps ahead. ProcessIntent
 * queues that AttackData. Animate drops an anvil sprite from above that platform's x position down
 * to ground height while the character hops in place, and the hurt check runs after the hop.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TheMaskSpecial : BaseAction
{
    private const float HOP_HEIGHT = 0.5f;
    private const float HOP_DURATION = 0.25f; 
    private const float DROP_DURATION = 0.35f;
    private const float DROP_HEIGHT = 5;
    
    /// <summary>
    /// Never assigned, so it holds the enum's default value.
    /// </summary>
    private StatusEffectType _statusEffectType;
    private int _damage = 3;
    /// <summary>
    /// Min and max range are both 3, so the loop in ProcessIntent runs once.
    /// </summary>
    private int _minRange = 3;
    private int _maxRange = 3;
    private string _itemName = "item_ranged_weapon";

    public TheMaskSpecial()
    {
        Tier = BattleActionTier.Special;
        Type = BattleActionType.Attack;
        IconName = "action_themask_anvil";
    }

    public override BaseAction Clone()
    {
        return new TheMaskSpecial();
    }
    
    public override void ProcessIntent(Character character, Character opponent)
    {
        for (int i = _minRange; i <= _maxRange; i++)
        {
            // From platform 1 facing +1 this targets platform 4.
            int platformIndex = character.PlatformIndex + character.Direction * i;
            character.Attacks.Add(new AttackData
            {
                PlatformIndex = platformIndex,
                Damage = _damage,
                StatusEffectType = _statusEffectType
            });
        }
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound("sfx_special", 1f);

        // spawn vfx
        GameObject itemPrefab = character.GameObjectLibrary.GetByName(_itemName);
        if (itemPrefab != null)
        {
            // create item
            GameObject itemObject = GameObject.Instantiate<GameObject>(itemPrefab);
            
            SpriteRenderer spriteRenderer = itemObject.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = character.SpriteLibrary.GetByName(IconName);
            
            // set item spawn position
            itemObject.transform.position = new Vector3(
                character.transform.position.x + character.Direction * _minRange * Consts.PLATFORM_WIDTH, 
                DROP_HEIGHT,
                0f
            );
            itemObject.transform.localScale = character.transform.localScale;

            // Falls straight down in 0.35 s, then is destroyed.
            itemObject.transform
                .DOMoveY(Consts.GROUND_YPOS, DROP_DURATION)
                .OnComplete(() =>
                {
                    // cleanup
                    GameObject.Destroy(itemObject);
                });
        }
        
        // hop on ground
        character.SpriteChanger.Change("special");
        // CheckForHurt is tied to the 0.25 s hop, so it fires before the 0.35 s anvil drop ends.
        character.transform
            .DOJump(character.transform.position, HOP_HEIGHT, 1, HOP_DURATION)
            .SetEase(Ease.InCirc)
            .OnComplete(character.CheckForHurt);
    }
}
