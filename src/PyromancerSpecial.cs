/*
 * Flamethrower special that hits both platforms one and two steps ahead with Burn. ProcessIntent
 * queues one AttackData per platform in that range. Animate pops a flamethrower sprite in front of
 * the character and sends a flame effect forward from it. The hurt check runs once the character's
 * hop in place finishes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PyromancerSpecial : BaseAction
{
    private const float HOP_HEIGHT = 0.5f;
    private const float HOP_DURATION = 0.25f; 
    private const float SHOOT_DISTANCE = 0.9f;
    private const float SHOOT_DURATION = 1f;

    private int _damage;
    private int _minRange = 1;
    private int _maxRange = 2;
    private StatusEffectType _statusEffectType = StatusEffectType.Burn;
    private string _itemName = "item_shield";
    /// <summary>
    /// X is multiplied by Direction so the sprite sits one unit in front; Y is used as an absolute
    /// height, not an offset from the character.
    /// </summary>
    private Vector2 ITEM_POSITION_OFFSET = new Vector2(1f, -0.5f);
    private float ITEM_SPAWN_DURATION = 0.5f;

    public PyromancerSpecial()
    {
        Tier = BattleActionTier.Special;
        Type = BattleActionType.Attack;
        IconName = "action_pyromancer_flamethrower";
    }

    public override BaseAction Clone()
    {
        return new PyromancerSpecial();
    }
    
    public override void ProcessIntent(Character character, Character opponent)
    {
        // Inclusive range: with _minRange 1 and _maxRange 2, a character on platform 2 facing +1
        // queues attacks on platforms 3 and 4.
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
            // The shield prefab only serves as a sprite holder; its sprite is swapped for the
            // flamethrower icon.
            spriteRenderer.sprite = character.SpriteLibrary.GetByName(IconName);

            // set item spawn position
            itemObject.transform.position = new Vector3(
                character.transform.position.x + character.Direction * ITEM_POSITION_OFFSET.x, 
                ITEM_POSITION_OFFSET.y,
                0f
            );
            
            // animate
            itemObject.transform.localScale = Vector3.zero;

            itemObject.transform
                .DOScale(character.transform.localScale, ITEM_SPAWN_DURATION)
                .SetEase(Ease.OutElastic);

            // Parented to the item, so destroying the item when the flame's move ends removes the
            // flame with it.
            Transform flame = GameObject.Instantiate<GameObject>(character.GameObjectLibrary.GetByName("vfx_flamethrower"), itemObject.transform.position, Quaternion.identity, itemObject.transform).transform;
            // Travels _maxRange * SHOOT_DISTANCE = 1.8 units in the facing direction over 1 s.
            flame
                .DOMoveX(itemObject.transform.position.x + character.Direction * _maxRange * SHOOT_DISTANCE, SHOOT_DURATION)
                .OnComplete(() =>
                {
                    // cleanup
                    GameObject.Destroy(itemObject);
                });
        }
        
        // hop on ground
        character.SpriteChanger.Change("special");
        character.transform
            .DOJump(character.transform.position, HOP_HEIGHT, 1, HOP_DURATION)
            .SetEase(Ease.InCirc)
            .OnComplete(character.CheckForHurt);
    }
}
