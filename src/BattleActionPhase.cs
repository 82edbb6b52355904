/// <summary>
/// Lists the phases of battle action processing, from Move through Tick.
/// </summary>
public enum BattleActionPhase
{
    Move,
    MoveRelative,
    Combat,
    Jump,
    Tick
}
