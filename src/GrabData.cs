/// <summary>
/// Class containing the grab basic information
/// </summary>
public struct GrabData
{
    /// <summary>
    /// The grab and the throw can target different platforms; damage applies after the throw.
    /// </summary>
    public int GrabPlatformIndex;
    public int ThrowPlatformIndex;
    public int Damage;
    public StatusEffectType StatusEffectType;
}
