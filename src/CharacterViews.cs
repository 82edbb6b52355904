using System;

/// <summary>
/// Contains all the CharacterViews of a Character at a battle
/// </summary>
[Serializable]
public struct CharacterViews
{
    /// <summary>
    /// Serializable so the inspector can assign all four views of one fighter together.
    /// </summary>
    public Character Character;
    public HealthBar HealthBar;
    public ActionQueue ActionQueue;
    public Controls Controls;
}
