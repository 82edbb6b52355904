/// <summary>
/// States of an action slot; Empty is the default (zero) value.
/// </summary>
public enum BattleActionState
{
    Empty,
    Queued,
    Revealed,
    Disabled
}
