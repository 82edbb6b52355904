/*
 * Blowdart special that queues Poison hits on each of the three platforms one to three steps
 * ahead. Animate fires a dart sprite horizontally from the character and hops it in place, running
 * the hurt check when the hop ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TikiSpecial : BaseAction
{
    private const float HOP_HEIGHT = 0.5f;
    private const float HOP_DURATION = 0.25f; 
    private const float SHOOT_DISTANCE = 2.5f;
    private const float SHOOT_DURATION = 0.65f;
    
    /// <summary>
    /// Not assigned, so the dart hits carry 0 damage and deliver Poison only.
    /// </summary>
    private int _damage;
    private int _minRange = 1;
    private int _maxRange = 3;
    private StatusEffectType _statusEffectType = StatusEffectType.Poison;
    private string _itemName = "item_ranged_weapon";

    public TikiSpecial()
    {
        Tier = BattleActionTier.Special;
        Type = BattleActionType.Attack;
        IconName = "action_tiki_blowdart";
    }

    public override BaseAction Clone()
    {
        return new TikiSpecial();
    }
    
    public override void ProcessIntent(Character character, Character opponent)
    {
        // Inclusive 1 to 3: from platform 0 facing +1 this queues platforms 1, 2 and 3.
        for (int i = _minRange; i <= _maxRange; i++)
        {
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
            // Reuses the ranged-weapon prefab, swapping its sprite for this action's blowdart
            // icon.
            spriteRenderer.sprite = character.SpriteLibrary.GetByName(IconName);

            // set item spawn position
            itemObject.transform.position = character.transform.position;

            // animate
            itemObject.transform.localScale = character.transform.localScale;
            
            // Travels _maxRange * SHOOT_DISTANCE = 7.5 units in the facing direction over 0.65 s,
            // then the dart is destroyed.
            itemObject.transform
                .DOMoveX(
                    itemObject.transform.position.x + character.Direction * _maxRange * SHOOT_DISTANCE, 
                    SHOOT_DURATION
                )
                .OnComplete(() =>
                {
                    // cleanup
                    GameObject.Destroy(itemObject);   
                });
        }
        
        // hop on ground
        character.SpriteChanger.Change("special");
        // The 0.25 s hop ends before the dart's 0.65 s flight, so CheckForHurt runs while the dart
        // is still moving.
        character.transform
            .DOJump(character.transform.position, HOP_HEIGHT, 1, HOP_DURATION)
            .SetEase(Ease.InCirc)
            .OnComplete(character.CheckForHurt);
    }
}
