using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The one object kept across scenes: the mask choices, the sound and scene managers, the screen
/// transition and, once they join, the players' InputManagers are on it or its children.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    /// <summary>
    /// Player index to mask key, filled on the select screen and read by each Character.
    /// </summary>
    public Dictionary<int, string> CharacterSelectMask { get; } = new Dictionary<int, string>();
    public SceneManager SceneManager { get; private set; }
    public SoundManager SoundManager { get; private set; }

    private void Awake()
    {
        // A second copy, as when the title scene loads again, removes itself.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager = GetComponentInChildren<SceneManager>();
        SoundManager = GetComponentInChildren<SoundManager>();
    }
}
