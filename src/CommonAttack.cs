/*
 * Shared melee attack. In the intent phase it records which platforms it will hit. In the
 * animation phase it spawns the weapon effect, shows the attack pose and hops in place, calling
 * CheckForHurt when the hop lands. Subclasses tune damage, range, item and status effect through
 * the protected fields.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public abstract class CommonAttack : BaseAction
{
    protected StatusEffectType _statusEffectType;

    protected int _damage = 1;
    protected int _minRange = 1;
    protected int _maxRange = 1;

    protected float _hopHeight = 0.5f;
    protected float _hopDuration = 0.25f;

    protected string _itemName = "item_melee_weapon";

    public CommonAttack()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Attack;
        IconName = "action_common_attack";
    }

    public override void ProcessIntent(Character character, Character opponent)
    {
        // Adds one AttackData per distance from _minRange to _maxRange inclusive and skips indexes
        // off the board. With the default 1..1 at platform 0 facing -1, the only target is -1, so
        // nothing is added.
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
        GameManager.Instance.SoundManager.PlaySound("sfx_attack_1", 1);

        GameObject itemReference = character.GameObjectLibrary.GetByName(_itemName);
        if (itemReference != null)
        {
            var itemObject = Object.Instantiate(itemReference);
            var itemScript = itemObject.GetComponent<MeleeWeaponAttack>();
            itemScript.Initialize(character, IconName);

            if (itemScript != null)
            {
                itemScript.Play(character.transform.position, character.Direction > 0);
            }
        }

        character.SpriteChanger.Change("attack_downward");

        // DOJump to the current position makes one vertical hop of _hopHeight over _hopDuration
        // without moving the character.
        character.transform
            .DOJump(character.transform.position, _hopHeight, 1, _hopDuration)
            .SetEase(Ease.InCirc)
            .OnComplete(character.CheckForHurt);
    }
}
