/*
 * Mirrors a character's action queue in a row of ActionBox children. Initialize subscribes to four
 * character events, initializes every child box with the sprite library and clears them all. After
 * that, each event updates the box at the index it carries. Reveals are requested from outside
 * through RevealAction, and OnDestroy removes the same four subscriptions.
 */
using System.Linq;
using UnityEngine;

public class ActionQueue : MonoBehaviour
{
    private ActionBox[] _actionBoxes;
    private Character _character;

    public void Initialize(Character character, SpriteLibrary spriteLibrary)
    {
        _character = character;

        _character.OnActionAddedToQueue += OnActionAddedToQueue;
        _character.OnActionDisabled += OnActionDisabled;
        _character.OnActionRemovedFromQueue += OnActionRemovedFromQueue;
        _character.OnActionVisibility += OnActionVisibility;

        // Box order follows the child hierarchy order. Event indices are used directly as
        // positions in this array, so index 0 is the first ActionBox found.
        _actionBoxes = gameObject.GetComponentsInChildren<ActionBox>();
        _actionBoxes.ToList().ForEach(item => item.Initialize(spriteLibrary));

        ResetActions();
    }

    private void OnActionAddedToQueue(int index, BaseAction action)
    {
        _actionBoxes[index].Add(action);
    }
    
    private void OnActionRemovedFromQueue(int index)
    {
        _actionBoxes[index].Reset();
    }

    private void OnActionDisabled(int index)
    {
        _actionBoxes[index].Disabled();
    }

    private void OnActionVisibility(bool value)
    {
        // Applies to every box, and only affects Reveal calls made afterwards.
        _actionBoxes.ToList().ForEach(item => item.SetRevealVisibility(value));
    }

    public void RevealAction(int index)
    {
        _actionBoxes[index].Reveal();
    }

    public void ResetActions()
    {
        _actionBoxes.ToList().ForEach(item => item.Reset());
    }

    public void OnDestroy()
    {
        // Unity's object check skips unsubscribing when Initialize never ran or the character is
        // already destroyed.
        if (_character)
        {
            _character.OnActionAddedToQueue -= OnActionAddedToQueue;
            _character.OnActionDisabled -= OnActionDisabled;
            _character.OnActionRemovedFromQueue -= OnActionRemovedFromQueue;
            _character.OnActionVisibility -= OnActionVisibility;
        }
    }
}
