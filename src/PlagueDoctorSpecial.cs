/*
 * Special attack that targets one platform two steps ahead in the character's facing direction and
 * tags it with Poison. ProcessIntent records that hit as AttackData during resolution. Animate
 * then throws a potion sprite in an arc to that platform while the character hops in place, and
 * the hurt check runs when the potion lands.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PlagueDoctorSpecial : BaseAction
{
    private const float HOP_HEIGHT = 0.5f;
    private const float HOP_DURATION = 0.25f; 
    /// <summary>
    /// Horizontal distance per platform of range, so the toss lands _range platform widths away.
    /// </summary>
    private readonly float TOSS_DISTANCE = Consts.PLATFORM_WIDTH;
    private readonly float TOSS_HEIGHT = 2f;
    private readonly float TOSS_DURATION = 0.65f;

    private int _damage;
    private int _range = 2;
    private StatusEffectType _statusEffectType = StatusEffectType.Poison;
    private string _itemName = "item_ranged_weapon";

    public PlagueDoctorSpecial()
    {
        Tier = BattleActionTier.Special;
        Type = BattleActionType.Attack;
        IconName = "action_plaguedoctor_potion";
    }

    public override BaseAction Clone()
    {
        return new PlagueDoctorSpecial();
    }
    
    public override void ProcessIntent(Character character, Character opponent)
    {
        // With _range 2, a character on platform 1 facing +1 targets platform 3; facing -1 from
        // platform 4 it targets platform 2.
        int platformIndex = character.PlatformIndex + character.Direction * _range;
        character.Attacks.Add(new AttackData
        {
            PlatformIndex = platformIndex,
            Damage = _damage,
            StatusEffectType = _statusEffectType
        });
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound("sfx_special", 1f);

        GameObject itemPrefab = character.GameObjectLibrary.GetByName(_itemName);
        if (itemPrefab != null)
        {
            // create item
            GameObject itemObject = GameObject.Instantiate<GameObject>(itemPrefab);
            
            SpriteRenderer spriteRenderer = itemObject.GetComponent<SpriteRenderer>();
            // The thrown object reuses the ranged-weapon prefab but shows this action's icon as
            // its sprite.
            spriteRenderer.sprite = character.SpriteLibrary.GetByName(IconName);

            // set item spawn position
            itemObject.transform.position = character.transform.position;

            // animate
            Vector3 targetPosition = new Vector3(
                character.transform.position.x + character.Direction * _range * TOSS_DISTANCE, 
                Consts.GROUND_YPOS,
                0f
            );

            // Arcs to ground height over TOSS_DURATION 0.65 s; destroying the object and calling
            // CheckForHurt on completion ties the hurt check to the landing, not to the hop.
            itemObject.transform
                .DOJump(targetPosition, TOSS_HEIGHT, 1, TOSS_DURATION)
                .SetEase(Ease.InOutQuad)
                .OnComplete(() =>
                {
                    // cleanup
                    GameObject.Destroy(itemObject);
                    character.CheckForHurt();
                });
        }

        character.SpriteChanger.Change("special");
        // Jumping to its own current position gives a hop in place, 0.5 high and 0.25 s long.
        character.transform
            .DOJump(character.transform.position, HOP_HEIGHT, 1, HOP_DURATION)
            .SetEase(Ease.InCirc);
    }
}
