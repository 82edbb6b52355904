/// <summary>
/// Class containing labels for the different animations towards the players
/// </summary>
public struct CharacterAnimations
{
    /// <summary>
    /// The three attack labels differ only by direction: downward, forward and upward.
    /// </summary>
    public const string AttackDownward = "attack_downward";
    public const string AttackForward = "attack_forward";
    public const string AttackUpward = "attack_upward";
    public const string Dodge = "dodge";
    public const string Defeated = "defeated";
    public const string Defend = "defend";
    public const string Grab = "grab";
    /// <summary>
    /// GrabThrow is its own label, separate from Grab.
    /// </summary>
    public const string GrabThrow = "grab_throw";
    public const string Hurt = "hurt";
    /// <summary>
    /// Every label here is lower case with words joined by underscores.
    /// </summary>
    public const string Idle = "idle";
    public const string Jump = "jump";
    public const string Special = "special";
    public const string Victory = "victory";
}
