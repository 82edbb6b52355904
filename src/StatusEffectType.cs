/// <summary>
/// Enumeration that contains the different status effects that can be applied to a character in one battle
/// </summary>
public enum StatusEffectType
{
    /// <summary>
    /// None is the default, so zero-valued attack and grab data apply no effect.
    /// </summary>
    None,
    Bleed, 
    Burn,
    CyberWorm,
    Invisible,
    Poison,
}
