public class BurnStatusEffect : BaseStatusEffect
{
    public BurnStatusEffect(Character character, GameObjectLibrary gameObjectLibrary) : base(character, gameObjectLibrary)
    {
        Type = StatusEffectType.Burn;
        _damage = 1;
        _timerStart = 3;

        Timer = _timerStart + 1;
        AddVfx("vfx_burn", original: true);
    }

    /// <summary>
    /// Hurts on offensive actions only: attacks and grabs, specials included through their Type.
    /// </summary>
    public override void ProcessFromAction(BattleActionType type)
    {
        if (type != BattleActionType.Attack && type != BattleActionType.Grab) return;

        _character.Health -= _damage;
        AnimateTemporarilyShake();

        GameManager.Instance.SoundManager.PlaySound("sfx_status_burn");
    }
}
