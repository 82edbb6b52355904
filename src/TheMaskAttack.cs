/*
 * Ranged punch for The Mask: a CommonAttack that hits the platforms one and two steps ahead,
 * skipping any that fall off the board. Animate fires a rotated, enlarged glove sprite forward and
 * hops the character in place, running the hurt check after the hop.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TheMaskAttack : CommonAttack
{
    private const float SHOOT_DISTANCE = 2.5f;
    private const float SHOOT_DURATION = 0.65f;
    private const float GLOVE_ROTATION = 270f;
    private const float ITEM_SCALE = 3f;

    public TheMaskAttack()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Attack;
        IconName = "action_themask_punch";
        
        _itemName = "item_ranged_weapon";
        _minRange = 1;
        _maxRange = 2;
    }
    
    public override BaseAction Clone()
    {
        return new TheMaskAttack();
    }
    
    public override void ProcessIntent(Character character, Character opponent)
    {
        for (int i = _minRange; i <= _maxRange; i++)
        {
            int platformIndex = character.PlatformIndex + character.Direction * i;
            // Only on-board platforms get an AttackData: from platform 0 facing -1 both -1 and -2
            // are dropped and nothing is queued; from platform 1 facing -1 only 0 is kept.
            if (platformIndex >= 0 && platformIndex < Consts.NUM_PLATFORMS)
            {
                character.Attacks.Add(new AttackData
                {
                    PlatformIndex = platformIndex,
                    Damage = _damage,
                    StatusEffectType = _statusEffectType
                });
            }
        }
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound("sfx_attack_2", 1f);

        // spawn vfx
        GameObject itemPrefab = character.GameObjectLibrary.GetByName(_itemName);
        if (itemPrefab != null)
        {
            // create item
            GameObject itemObject = GameObject.Instantiate<GameObject>(itemPrefab);
            
            SpriteRenderer spriteRenderer = itemObject.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = character.SpriteLibrary.GetByName(IconName);

            // set item spawn position
            itemObject.transform.position = character.transform.position;
            
            // rotate
            itemObject.transform.Rotate(0f, 0f, GLOVE_ROTATION * character.Direction);
            
            // animate
            itemObject.transform.localScale = character.transform.localScale * ITEM_SCALE;

            // Slides _maxRange * SHOOT_DISTANCE = 5 units in the facing direction over 0.65 s,
            // then destroys the glove.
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
        character.SpriteChanger.Change("attack_forward");
        // _hopHeight and _hopDuration come from CommonAttack; CheckForHurt runs when the hop ends,
        // not when the glove's flight does.
        character.transform
            .DOJump(character.transform.position, _hopHeight, 1, _hopDuration)
            .SetEase(Ease.InCirc)
            .OnComplete(character.CheckForHurt);
    }
}
