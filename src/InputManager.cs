/*
 * Turns one player's input actions into C# events that other components subscribe to. Awake finds
 * the PlayerInput beside it, reads the player index and whether the scheme is Keyboard, and moves
 * the object under the GameManager so it survives scene loads. It then subscribes to triggered
 * actions and raises the static join event. Only performed callbacks are passed on. A Move value
 * raises OnDirectional, then one of the four direction events.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// One per joined player, beside its PlayerInput. It turns the player's actions into button events.
/// </summary>
public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Static, so listeners can subscribe before any player exists; each new InputManager raises it
    /// once from Awake.
    /// </summary>
    public static event Action<InputManager> OnPlayerJoinedGlobal;

    public event Action<Vector2> OnDirectional;
    public event Action OnDirectionDown;
    public event Action OnDirectionLeft;
    public event Action OnDirectionRight;
    public event Action OnDirectionUp;
    public event Action OnFaceButtonEast;
    public event Action OnFaceButtonNorth;
    public event Action OnFaceButtonSouth;
    public event Action OnFaceButtonWest;
    public event Action OnShoulderButton;

    private PlayerInput _playerInput;

    public bool IsKeyboard { get; private set; }
    public int PlayerIndex { get; private set; }

    /// <summary>
    /// The join is announced here, before the select screen shows this player's UI, so the cursor
    /// attaches once, from its Start.
    /// </summary>
    private void Awake()
    {
        _playerInput = GetComponent<PlayerInput>();
        // The index comes from PlayerInput's user, so the first player to join gets 0.
        PlayerIndex = _playerInput.user.index;
        IsKeyboard = _playerInput.currentControlScheme == "Keyboard";
        // This needs GameManager.Instance to exist already. Parenting under that object keeps the
        // player across scene loads.
        transform.SetParent(GameManager.Instance.transform);
        _playerInput.onActionTriggered += OnActionTriggered;

        OnPlayerJoinedGlobal?.Invoke(this);
    }

    private void OnActionTriggered(InputAction.CallbackContext context)
    {
        // Started and canceled callbacks are dropped, so each press raises at most one event.
        if (!context.performed) return;

        switch (context.action.name)
        {
            case "Move":
                var tempDirection = context.ReadValue<Vector2>();
                OnDirectional?.Invoke(tempDirection);
                // Ties go to the vertical axis. For example, (0.7, 0.7) raises Up, and (0, 0)
                // raises Down.
                if (Mathf.Abs(tempDirection.x) > Mathf.Abs(tempDirection.y))
                    (tempDirection.x > 0f ? OnDirectionRight : OnDirectionLeft)?.Invoke();
                else
                    (tempDirection.y > 0f ? OnDirectionUp : OnDirectionDown)?.Invoke();
                break;
            case "North":
                OnFaceButtonNorth?.Invoke();
                break;
            case "South":
                OnFaceButtonSouth?.Invoke();
                break;
            case "East":
                OnFaceButtonEast?.Invoke();
                break;
            case "West":
                OnFaceButtonWest?.Invoke();
                break;
            case "Shoulder":
                OnShoulderButton?.Invoke();
                break;
        }
    }

    private void OnDestroy()
    {
        // Removes the handler added in Awake, so the destroyed object gets no more callbacks.
        _playerInput.onActionTriggered -= OnActionTriggered;
    }
}
