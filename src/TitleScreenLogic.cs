/*
 * Plays looping title music and loads the next scene when any input arrives. The input callback is
 * bound in OnEnable and unbound in OnDisable, which relies on Awake having created the GameInput
 * before either runs.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class TitleScreenLogic : MonoBehaviour
{
    private GameInput _input;

    private void Awake()
    {
        _input = new GameInput();
    }

    private void Start()
    {
        GameManager.Instance.SoundManager.PlaySound("bgm_title", loop: true);
    }

    private void OnEnable()
    {
        _input.Controls.AnyInput.performed += OnAnyInput;
        _input.Controls.Enable();
    }

    private void OnDisable()
    {
        _input.Controls.AnyInput.performed -= OnAnyInput;
        _input.Controls.Disable();
    }

    private void OnAnyInput(InputAction.CallbackContext ctx)
    {
        GameManager.Instance.SceneManager.LoadNextScene();
    }
}
