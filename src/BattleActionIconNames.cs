/// <summary>
/// Constant icon name strings for battle actions: names with the ui_action_ prefix mark a queued,
/// hidden or disabled slot, and names with the action_common_ prefix name an action.
/// </summary>
public struct BattleActionIconNames
{
    public const string Queued = "ui_action_checkmark";
    public const string Hidden = "ui_action_questionmark";
    public const string Disabled = "ui_action_xmark";
    public const string ChangeMask = "action_common_changemask";
    public const string Defend = "action_common_defend";
    public const string Grab = "action_common_grab";
    public const string Jump = "action_common_jump";
    public const string MoveLeft = "action_common_moveleft";
    public const string MoveRight = "action_common_moveright";
}
