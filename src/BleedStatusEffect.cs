/// <summary>
/// A status effect that lasts three ticks after the one it is applied on. Each time its character
/// moves left, moves right or jumps, it costs 1 health, shakes the character and plays a sound.
/// </summary>
public class BleedStatusEffect : BaseStatusEffect
{
    public BleedStatusEffect(Character character, GameObjectLibrary gameObjectLibrary) : base(character, gameObjectLibrary)
    {
        Type = StatusEffectType.Bleed;
        _damage = 1;
        _timerStart = 3;

        Timer = _timerStart + 1;
        AddVfx("vfx_bleed", original: true);
    }

    /// <summary>
    /// Hurts on moves only; MoveRelative specials (teleport, smoke bomb) do not count.
    /// </summary>
    public override void ProcessFromAction(BattleActionType type)
    {
        if (type != BattleActionType.MoveLeft && type != BattleActionType.MoveRight && type != BattleActionType.Jump) return;

        _character.Health -= _damage;
        AnimateTemporarilyShake();

        GameManager.Instance.SoundManager.PlaySound("sfx_status_bleed");
    }
}
