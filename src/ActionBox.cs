/*
 * Shows one slot of a character's queued-action display as a state plus an icon. Reset empties the
 * slot and hides the icon, Add marks it queued with a checkmark, Reveal swaps in the action's own
 * icon or a question mark, and Disabled shows an X mark. Initialize must run first, because it
 * caches the sprite library and the child icon image that every other method uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionBox : MonoBehaviour
{
    private SpriteLibrary _spriteLibrary;
    private BattleActionState _state;
    private Image _icon;

    /// <summary>
    /// Set by SetRevealVisibility. When false, Reveal shows the question mark instead of the queued
    /// action's icon.
    /// </summary>
    private bool _shouldShowReveal = true;

    public BaseAction QueuedAction { get; private set; }
    public bool IsEmpty { get { return _state == BattleActionState.Empty; } }

    public void Initialize(SpriteLibrary spriteLibrary)
    {
        _spriteLibrary = spriteLibrary;
        _icon = ObjectUtils.GetChildByName(gameObject, "icon").GetComponent<Image>();
        Reset();
    }

    public void Reset()
    {
        QueuedAction = null;
        _state = BattleActionState.Empty;
        _icon.enabled = false;
    }

    public void Add(BaseAction queuedAction)
    {
        QueuedAction = queuedAction;

        _state = BattleActionState.Queued;
        _icon.sprite = _spriteLibrary.GetByName("ui_action_checkmark");
        _icon.enabled = true;
    }

    public void Reveal()
    {
        // A disabled slot keeps its X mark, so Reveal changes nothing there.
        if (_state != BattleActionState.Disabled)
        {
            _state = BattleActionState.Revealed;
            // QueuedAction.IconName is read only when the reveal is shown. A question-mark reveal
            // never touches QueuedAction.
            _icon.sprite = _shouldShowReveal ? _spriteLibrary.GetByName(QueuedAction.IconName) : 
                _spriteLibrary.GetByName("ui_action_questionmark");
            _icon.enabled = true;
        }
    }

    public void SetRevealVisibility(bool value)
    {
        _shouldShowReveal = value;
    }

    public void Disabled()
    {
        _state = BattleActionState.Disabled;
        _icon.sprite = _spriteLibrary.GetByName("ui_action_xmark");
        _icon.enabled = true;
    }
}
