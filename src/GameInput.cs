using UnityEngine.InputSystem;

/// <summary>
/// The input actions wrapper for the title screen: one map, Controls, with one action, AnyInput, that
/// any button of any device performs.
/// </summary>
public class GameInput
{
    public ControlsActions Controls { get; } = new ControlsActions();

    public class ControlsActions
    {
        public InputAction AnyInput { get; } = new InputAction("AnyInput", binding: "*");

        public void Enable()
        {
            AnyInput.Enable();
        }

        public void Disable()
        {
            AnyInput.Disable();
        }
    }
}
