/*
 * Toggles the join screen per player. At Awake, both join prompts show and both mask-selection
 * panels hide. When a player joins, that player's prompt is swapped for their panel.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;


public class WaitForPlayersToJoin : MonoBehaviour
{
    [SerializeField] private GameObject player1JoinText;
    [SerializeField] private GameObject player2JoinText;
    [SerializeField] private GameObject player1MaskSelectionUI;
    [SerializeField] private GameObject player2MaskSelectionUI;

    private void Awake(){
        player1MaskSelectionUI.SetActive(false);
        player2MaskSelectionUI.SetActive(false);
        player1JoinText.SetActive(true);
        player2JoinText.SetActive(true);
    }

    public void OnPlayerJoined(PlayerInput playerInput)
    {
        // The input user's index decides which side changes, and indices other than 0 and 1 change
        // nothing.
        int playerIndex = playerInput.user.index;
        setupUI(playerIndex);
    }

    public void setupUI(int index){
        if(index == 0){
            player1JoinText.SetActive(false);
            player1MaskSelectionUI.SetActive(true);
        } else if (index == 1){
            player2JoinText.SetActive(false);
            player2MaskSelectionUI.SetActive(true);
        }
    }
}
