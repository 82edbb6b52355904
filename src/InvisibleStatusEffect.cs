public class InvisibleStatusEffect : BaseStatusEffect
{
    public InvisibleStatusEffect(Character character, GameObjectLibrary gameObjectLibrary) : base(character, gameObjectLibrary)
    {
        Type = StatusEffectType.Invisible;
        _timerStart = Consts.NUM_ACTIONS_PER_TURN;

        Timer = _timerStart + 1;
        AddVfx("vfx_invisible", original: true);
        _character.SetVisibility(false);
    }

    /// <summary>
    /// Runs both when the timer ends and when the effects are cleared, so visibility comes back
    /// either way.
    /// </summary>
    public override void RemoveVfx()
    {
        _character.SetVisibility(true);
        base.RemoveVfx();
    }
}
