/// <summary>
/// Contains the basic information of an attack
/// </summary>
public struct AttackData
{
    /// <summary>
    /// Damage and status are kept per platform index, so a zero-valued struct hits platform zero
    /// with no effect.
    /// </summary>
    public int PlatformIndex;
    public int Damage;
    public StatusEffectType StatusEffectType;
}
