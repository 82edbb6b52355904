/*
 * Finds a listed sprite by name; List.Find gives null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteLibrary : ScriptableObject
{
    [SerializeField] private List<Sprite> _sprites;

    public Sprite GetByName(string name)
    {
        return _sprites.Find(item => item.name == name);
    }
}
