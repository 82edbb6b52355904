public class CyberWormStatusEffect : BaseStatusEffect
{
    public CyberWormStatusEffect(Character character, GameObjectLibrary gameObjectLibrary) : base(character, gameObjectLibrary)
    {
        Type = StatusEffectType.CyberWorm;
        _timerStart = Consts.NUM_ACTIONS_PER_TURN;

        // Lasting one tick more than a turn has slots, the effect is always alive at the next
        // turn start, and only at that one.
        Timer = _timerStart + 1;
        AddVfx("vfx_cyberworm", original: true);
    }

    /// <summary>
    /// Character.ResetActions clears the queue before this runs, so the next action added is the
    /// first of the new turn.
    /// </summary>
    public override void ProcessFromTurnStart()
    {
        _character.OnActionAddedToQueue -= OnActionAddedToQueue;
        _character.OnActionAddedToQueue += OnActionAddedToQueue;
    }

    private void OnActionAddedToQueue(int index, BaseAction action)
    {
        if (index != 0) return;

        _character.OnActionAddedToQueue -= OnActionAddedToQueue;
        // DisableAction refuses actions that cannot be disabled, such as HackerJump.
        _character.DisableAction(index);
    }
}
