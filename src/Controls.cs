/*
 * Fills a panel of control hints with the icon of whatever action the character has mapped to each
 * battle action type. Initialize finds each hint by child name, takes its "icon" Image, and sets
 * the sprite through the character's ActionMap and the sprite library. A keyboard hint group is
 * shown only while the character uses a keyboard. The group is checked at setup and again each
 * time the global player-joined event fires, and OnDestroy removes that subscription.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controls : MonoBehaviour
{
    private Character _character;
    private SpriteLibrary _spriteLibrary;

    private Image _dodgeIcon;
    private Image _jumpIcon;
    private Image _moveLeftIcon;
    private Image _moveRightIcon;
    private Image _attackIcon;
    private Image _defendIcon;
    private Image _grabIcon;
    private Image _specialIcon;

    private GameObject _keyboardControls;

    public void Initialize(Character character, SpriteLibrary spriteLibrary)
    {
        _character = character;
        _spriteLibrary = spriteLibrary;

        _dodgeIcon = GetIconImage("ui_control_dodge");
        _dodgeIcon.sprite = GetIconByAction(BattleActionType.Dodge);

        _moveLeftIcon = GetIconImage("ui_control_left");
        _moveLeftIcon.sprite = GetIconByAction(BattleActionType.MoveLeft);

        _moveRightIcon = GetIconImage("ui_control_right");
        _moveRightIcon.sprite = GetIconByAction(BattleActionType.MoveRight);

        _jumpIcon = GetIconImage("ui_control_jump");
        _jumpIcon.sprite = GetIconByAction(BattleActionType.Jump);

        _attackIcon = GetIconImage("ui_control_attack");
        _attackIcon.sprite = GetIconByAction(BattleActionType.Attack);
        // Tilts the attack icon 45 degrees around z. The 1-degree x and y values belong to the
        // same rotation.
        _attackIcon.transform.rotation = Quaternion.Euler(1, 1, 45);

        _defendIcon = GetIconImage("ui_control_defend");
        _defendIcon.sprite = GetIconByAction(BattleActionType.Defend);

        _grabIcon = GetIconImage("ui_control_grab");
        _grabIcon.sprite = GetIconByAction(BattleActionType.Grab);

        _specialIcon = GetIconImage("ui_control_special");
        _specialIcon.sprite = GetIconByAction(BattleActionType.Special);

        _keyboardControls = ObjectUtils.GetChildByName(gameObject, "ui_keyboard");

        // The event is static, so it would keep calling into this panel after destruction unless
        // OnDestroy removes the handler.
        InputManager.OnPlayerJoinedGlobal += ShowKeyboardControls;
        ShowKeyboardControls();
    }

    internal Image GetIconImage(string name)
    {
        // Uses a two-step lookup: first the named hint object under this panel, then its child
        // Image called "icon".
        return ObjectUtils.GetChildByName<Image>(ObjectUtils.GetChildByName(gameObject, name), "icon");
    }

    internal Sprite GetIconByAction(BattleActionType action)
    {
        // If the action mapped to this type is null, a null name is passed to the sprite library.
        return _spriteLibrary.GetByName(_character.ActionMap[action]?.IconName);
    }

    /// <summary>
    /// The optional parameter lets this method serve as the OnPlayerJoinedGlobal handler and also
    /// be called with no argument during setup. The parameter's value is not read.
    /// </summary>
    public void ShowKeyboardControls(InputManager inputManager = null)
    {
        _keyboardControls.SetActive(_character.IsKeyboard);
    }

    private void OnDestroy()
    {
        InputManager.OnPlayerJoinedGlobal -= ShowKeyboardControls;
    }
}
