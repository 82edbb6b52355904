/*
 * Poison deals 1 damage per tick, with a shake and a sound, once its timer is at 2 or below. The
 * base ProcessFromTick then handles the rest of the tick.
 */
using UnityEngine;

public class PoisonStatusEffect : BaseStatusEffect
{
    public PoisonStatusEffect(Character character, GameObjectLibrary gameObjectLibrary) : base(character, gameObjectLibrary)
    {
        Type = StatusEffectType.Poison;
        _damage = 1;
        _timerStart = 2;

        // The timer starts at 3, one above the damage threshold, so the check in ProcessFromTick
        // deals no damage while Timer is still 3.
        Timer = _timerStart + 1;
        AddVfx("vfx_poison", original: true);
    }

    public override void ProcessFromTick()
    {
        if (Timer <= _timerStart)
        {
            _character.Health -= _damage;
            AnimateTemporarilyShake();

            GameManager.Instance.SoundManager.PlaySound("sfx_status_poison");
        }

        base.ProcessFromTick();
    }
}
