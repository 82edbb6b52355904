/// <summary>
/// Class containing the masks at the game
/// </summary>
public struct Masks
{
    /// <summary>
    /// Mask identifiers are compared as lowercase strings, so new entries should follow the same
    /// form.
    /// </summary>
    public const string Hacker = "hacker";
    public const string Luchador = "luchador";
    public const string Ninja = "ninja";
    public const string PlagueDoctor = "plaguedoctor";
    public const string Pyromancer = "pyromancer";
    public const string Slasher = "slasher";
    public const string TheMask = "themask";
    public const string Tiki = "tiki";
}
