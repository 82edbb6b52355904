// Stand-in for Unity's Input System, so that the game's scripts run outside the engine: actions,
// players paired with devices, joining, and the one entry through which the host presses a button.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        private static readonly List<InputAction> _enabledActions = new List<InputAction>();
        private static readonly Dictionary<string, PlayerInput> _pairedDevices = new Dictionary<string, PlayerInput>();

        /// <summary>
        /// A press of a button on a named device: "keyboard" or any gamepad name; up, down, left and
        /// right are the move stick, the others north, south, east, west and shoulder. An unpaired
        /// device joins through the active PlayerInputManager.
        /// </summary>
        public static void Press(string device, string button)
        {
            object tempValue = button switch
            {
                "up" => new Vector2(0f, 1f),
                "down" => new Vector2(0f, -1f),
                "left" => new Vector2(-1f, 0f),
                "right" => new Vector2(1f, 0f),
                _ => 1f
            };
            foreach (var tempAction in _enabledActions.ToArray()) tempAction.Perform(button, tempValue);

            if (_pairedDevices.TryGetValue(device, out var tempPlayer) && tempPlayer)
            {
                if (tempPlayer.isActiveAndEnabled) tempPlayer.Trigger(button, tempValue);
                return;
            }

            var tempManager = Object.FindObjectsOfType<PlayerInputManager>().FirstOrDefault(item => item.enabled);
            if (tempManager) tempManager.Join(device, _pairedDevices.Count, player => _pairedDevices[device] = player);
        }

        internal static void SetEnabled(InputAction action, bool value)
        {
            _enabledActions.Remove(action);
            if (value) _enabledActions.Add(action);
        }

        internal static void Clear()
        {
            _enabledActions.Clear();
            _pairedDevices.Clear();
        }
    }

    public class InputAction
    {
        private readonly List<string> _bindings = new List<string>();

        /// <summary>A binding is a button name, or "*" for any button of any device.</summary>
        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            if (binding != null) _bindings.Add(binding);
        }

        public string name { get; }
        public event Action<CallbackContext> performed;

        public InputAction AddBinding(string path)
        {
            _bindings.Add(path);
            return this;
        }

        public void Enable() => InputSystem.SetEnabled(this, true);
        public void Disable() => InputSystem.SetEnabled(this, false);

        internal bool IsBoundTo(string button) => _bindings.Contains("*") || _bindings.Contains(button);

        internal void Perform(string button, object value)
        {
            if (IsBoundTo(button)) performed?.Invoke(new CallbackContext(this, value));
        }

        public readonly struct CallbackContext
        {
            private readonly object _value;

            internal CallbackContext(InputAction action, object value)
            {
                this.action = action;
                _value = value;
            }

            public InputAction action { get; }
            public bool performed => true;
            public T ReadValue<T>() where T : struct => (T)_value;
        }
    }

    public class PlayerInput : MonoBehaviour
    {
        /// <summary>Set by the scene, as the player's actions asset is in Unity.</summary>
        public InputAction[] actions;

        public Users.InputUser user { get; internal set; }
        public string currentControlScheme { get; internal set; }
        public event Action<InputAction.CallbackContext> onActionTriggered;

        internal void Trigger(string button, object value)
        {
            foreach (var tempAction in actions.Where(item => item.IsBoundTo(button)))
                onActionTriggered?.Invoke(new InputAction.CallbackContext(tempAction, value));
        }
    }

    public class PlayerInputManager : MonoBehaviour
    {
        public GameObject playerPrefab;
        public event Action<PlayerInput> onPlayerJoined;

        /// <summary>The copy is paired with the device and given its user index before it wakes.</summary>
        internal void Join(string device, int userIndex, Action<PlayerInput> pair)
        {
            PlayerInput tempPlayer = null;
            Engine.Copy(playerPrefab, null, null, copy =>
            {
                tempPlayer = copy.GetComponent<PlayerInput>();
                tempPlayer.user = new Users.InputUser(userIndex);
                tempPlayer.currentControlScheme = device == "keyboard" ? "Keyboard" : "Gamepad";
                pair(tempPlayer);
            });
            onPlayerJoined?.Invoke(tempPlayer);
        }
    }
}

namespace UnityEngine.InputSystem.Users
{
    public readonly struct InputUser
    {
        internal InputUser(int index)
        {
            this.index = index;
        }

        public int index { get; }
    }
}
