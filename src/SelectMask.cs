/*
 * Collects each player's chosen mask into GameManager.Instance.CharacterSelectMask. Once
 * Consts.NUM_PLAYERS picks have arrived, it loads the next scene.
 */
using UnityEngine;

public class SelectMask : MonoBehaviour
{
    private int _playerCounter;
    public void Awake()
    {
        // The object survives the scene load that SelectCharacter triggers.
        DontDestroyOnLoad(this.gameObject);
    }

    public void Start()
    {
        // Clears picks left from an earlier round, since the map lives on GameManager.
        // Dictionary.Add below throws if the same player index is added twice.
        GameManager.Instance.CharacterSelectMask.Clear();
        GameManager.Instance.SoundManager.PlaySound("bgm_selection", 1f, true);
    }

    public void SelectCharacter(string maskName, int playerIndex)
    {
        GameManager.Instance.CharacterSelectMask.Add(playerIndex, maskName);
        _playerCounter++;
        
        if (_playerCounter == Consts.NUM_PLAYERS)
        {
            GameManager.Instance.SceneManager.LoadNextScene();
        }
    }
}
