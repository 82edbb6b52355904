/*
 * Moves one player's cursor over a grid of mask icons during character selection. It binds to the
 * InputManager whose PlayerIndex matches, whether that manager exists at Start or joins later.
 * Directional input moves the index. Any face button passes the lower-cased mask name to
 * SelectMask and deactivates the cursor. Each move repositions the cursor using the serialized
 * offsets and refreshes the preview sprite and hover text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorPlacement : MonoBehaviour
{
    [SerializeField] private int _playerIndex;
    [SerializeField] private int _offsetX;
    [SerializeField] private int _offsetY;
    [SerializeField] private GameObject[] _masks;
    [SerializeField] private MaskHoverText _maskHoverText;
    [SerializeField] private SelectMask _selectMask;
    [SerializeField] private BobbingMotion _characterBobbing;
    [SerializeField] private Image _characterMask;

    private InputManager _inputManager;
    private int _currentMaskIndex;

    private void Start()
    {
        _characterMask.gameObject.SetActive(false);
        var inputManagers = GameManager.Instance.GetComponentsInChildren<InputManager>();
        foreach (var tempInputManager in inputManagers) TryAttach(tempInputManager);

        // Player 0 starts on the first icon and any other player on index 3.
        _currentMaskIndex = _playerIndex == 0 ? 0 : 3;
        MoveCursor(_currentMaskIndex);
        _characterMask.sprite = _masks[_currentMaskIndex].GetComponent<Image>().sprite;
        _maskHoverText.UpdateText(_masks[_currentMaskIndex].name.ToLower());
    }

    public int GetPlayerIndex()
    {
        return _playerIndex;
    }

    public void OnEnable()
    {
        InputManager.OnPlayerJoinedGlobal += TryAttach;
    }

    private void OnDisable()
    {
        InputManager.OnPlayerJoinedGlobal -= TryAttach;

        // Deactivating the object on selection also runs this method. The handlers are removed, so
        // a second press cannot select again.
        if (_inputManager != null)
        {
            _inputManager.OnDirectional -= SwapCursorLocation;
            _inputManager.OnFaceButtonEast -= CharacterSelected;
            _inputManager.OnFaceButtonNorth -= CharacterSelected;
            _inputManager.OnFaceButtonSouth -= CharacterSelected;
            _inputManager.OnFaceButtonWest -= CharacterSelected;
        }
    }

    private void TryAttach(InputManager manager)
    {
        if (manager.PlayerIndex != _playerIndex) return;
        _inputManager = manager;
        _inputManager.OnDirectional += SwapCursorLocation;
        _inputManager.OnFaceButtonEast += CharacterSelected;
        _inputManager.OnFaceButtonNorth += CharacterSelected;
        _inputManager.OnFaceButtonSouth += CharacterSelected;
        _inputManager.OnFaceButtonWest += CharacterSelected;
        _characterBobbing.IncreaseSpeed();
        _characterMask.gameObject.SetActive(true);

        GameManager.Instance.SoundManager.PlaySound("sfx_player_joined");
    }

    private void SwapCursorLocation(Vector2 direction)
    {
        GameManager.Instance.SoundManager.PlaySound("sfx_cursor_move");

        // The axis with the larger magnitude wins, and a tie counts as vertical.
        if (Mathf.Abs(direction.y) >= Mathf.Abs(direction.x))
            _currentMaskIndex = HandleVerticalMovement(direction.y);
        else
            _currentMaskIndex = HandleHorizontalMovement(direction.x);

        MoveCursor(_currentMaskIndex);
        _characterMask.sprite = _masks[_currentMaskIndex].GetComponent<Image>().sprite;
        _maskHoverText.UpdateText(_masks[_currentMaskIndex].name.ToLower());
    }

    /// <summary>
    /// Steps one icon left or right and wraps. For example, with eight masks, index 7 plus 1
    /// becomes 0 and index 0 minus 1 becomes 7.
    /// </summary>
    private int HandleHorizontalMovement(float direction)
    {
        var tempValue = _currentMaskIndex;
        tempValue += Mathf.CeilToInt(direction);

        // Cycle index if out of bounds
        tempValue = tempValue >= _masks.Length ? 0 : tempValue;
        tempValue = tempValue < 0 ? _masks.Length - 1 : tempValue;

        return tempValue;
    }

    /// <summary>
    /// Treats the list as two rows, with the first half on top. Only moves that leave the current
    /// row are applied. With eight masks (half is 4), index 1 pressed down (-1) becomes 1 + 4 = 5,
    /// and index 5 pressed up becomes 1. Pressing down on the bottom row keeps the index.
    /// </summary>
    private int HandleVerticalMovement(float direction)
    {
        var tempValue = _currentMaskIndex;

        if ((_currentMaskIndex < _masks.Length / 2 && direction < 0f) ||
            (_currentMaskIndex >= _masks.Length / 2 && direction > 0f))
        {
            tempValue -= Mathf.CeilToInt(direction) * (_masks.Length / 2);
            tempValue = tempValue >= _masks.Length ? tempValue - _masks.Length / 2 : tempValue;
            tempValue = tempValue < 0 ? Mathf.Abs(tempValue) : tempValue;
        }

        return tempValue;
    }

    /// <summary>
    /// Places the cursor at the icon's position plus the serialized x and y offsets.
    /// </summary>
    private void MoveCursor(int currentMaskIndex)
    {
        transform.position = new Vector3(
            _masks[currentMaskIndex].gameObject.transform.position.x + _offsetX,
            _masks[currentMaskIndex].gameObject.transform.position.y + _offsetY);
    }

    private void CharacterSelected()
    {
        GameManager.Instance.SoundManager.PlaySound("sfx_cursor_select");
        _characterBobbing.IncreaseSpeed();
        _selectMask.SelectCharacter(_masks[_currentMaskIndex].name.ToLower(), _playerIndex);
        gameObject.SetActive(false);
    }
}
