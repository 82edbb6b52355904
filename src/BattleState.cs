/// <summary>
/// Battle states for selecting actions, processing them and an ended battle.
/// </summary>
public enum BattleState
{
    ActionSelection,
    ActionProcess,
    BattleEnd
}
