/*
 * Hacker's ranged attack, which hits platforms two and three ahead and shows a growing pillar on
 * each. Intent uses CommonAttack's loop with the wider range. The animation replaces the weapon
 * swing with pillar objects that scale up and destroy themselves, while the character hops in
 * place and calls CheckForHurt on landing.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HackerAttack : CommonAttack
{
    private const float PILLAR_DURATION = 2 * 0.325f;
    private const float ITEM_SCALE = 1.5f;

    public HackerAttack()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Attack;
        IconName = "action_hacker_pillar";

        _itemName = "item_melee_weapon";

        _minRange = 2;
        _maxRange = 3;
    }

    public override BaseAction Clone()
    {
        return new HackerAttack();
    }

    public override void ProcessIntent(Character character, Character opponent)
    {
        // With range 2..3, from platform 4 facing -1 the targets are 2 and 1. From platform 1
        // facing -1, both -1 and -2 fall off the board and no attack is recorded.
        for (int i = _minRange; i <= _maxRange; i++)
        {
            var targetPlatformIndex = character.PlatformIndex + (character.Direction * i);
            if (targetPlatformIndex >= 0 && targetPlatformIndex < Consts.NUM_PLATFORMS)
            {
                character.Attacks.Add(new AttackData() { PlatformIndex = targetPlatformIndex, Damage = _damage, StatusEffectType = _statusEffectType });
            }
        }
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound("sfx_attack_2", 1);

        GameObject itemReference = character.GameObjectLibrary.GetByName(_itemName);
        if (itemReference != null)
        {
            for (int i = _minRange; i <= _maxRange; i++)
            {
                GameObject itemObject = Object.Instantiate(itemReference);
                GameObject itemSpriteObject = ObjectUtils.GetChildByName(itemObject, "sprite");

                SpriteRenderer itemSprite = itemSpriteObject.GetComponent<SpriteRenderer>();
                itemSprite.sprite = character.SpriteLibrary.GetByName(IconName);

                // Raises the sprite child by half its height (when the prefab sits at the origin),
                // so growing the Y scale from zero stretches the pillar upward from its base.
                itemSpriteObject.transform.position = new Vector3(0, itemSprite.bounds.size.y * 0.5f, 0);
                itemObject.transform.position = new Vector3(character.transform.position.x + (character.Direction * i * Consts.PLATFORM_WIDTH), Consts.GROUND_YPOS, 0);
                itemObject.transform.localScale = new Vector3(0, 0, 1);

                // Each pillar scales from zero to 1 wide and 1.5 tall over 0.65 seconds (2 ×
                // 0.325), then is destroyed.
                itemObject.transform.DOScale(new Vector3(1, ITEM_SCALE, 1), PILLAR_DURATION)
                    .SetEase(Ease.OutCubic)
                    .OnComplete(() => Object.Destroy(itemObject));
            }
        }

        character.SpriteChanger.Change("attack_forward");

        character.transform
            .DOJump(character.transform.position, _hopHeight, 1, _hopDuration)
            .SetEase(Ease.InCirc)
            .OnComplete(character.CheckForHurt);
    }
}
