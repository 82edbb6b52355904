/*
 * Finds a stored object by name, returning the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectLibrary : ScriptableObject
{
    [SerializeField] private List<GameObject> _gameObjects;

    public GameObject GetByName(string name)
    {
        return _gameObjects.Find(item => item.name == name);
    }
}
