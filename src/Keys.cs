/// <summary>
/// Static Class containing the keys for the realtime parameters at the shaders
/// </summary>
public struct Keys
{
    /// <summary>
    /// Shader property names must match, underscore included, or setting them has no effect.
    /// </summary>
    public const string DissolveAmount = "_DissolveAmount";
    public const string DissolveColor = "_DissolveColor";
}
