/// <summary>
/// Casing options for a string; AllLower is the default (zero) value.
/// </summary>
public enum StringCasing
{
    AllLower,
    AllUpper,
    FirstUpper,
    Normal
}
