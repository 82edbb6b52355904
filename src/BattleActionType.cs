/// <summary>
/// Kinds of battle action; Attack is the default (zero) value.
/// </summary>
public enum BattleActionType
{
    Attack,
    Dodge,
    Defend,
    Grab,
    Jump,
    MoveLeft,
    MoveRight,
    MoveRelative,
    Special
}
