/*
 * Holds a fighter's turn state. Input events call AddActionToQueue and RemoveActionFromQueue while
 * the battle is in ActionSelection, filling a per-turn list of cloned actions. The battle flow
 * then drives each slot index through Process, ProcessConflict, ProcessSuccess, ProcessTick,
 * Animate and CheckForHurt, and each of these returns early when the index is past the end of the
 * queue. During resolution, actions fill the Attacks and Grabs lists and their Received lists.
 * CheckForHurt turns the received lists into damage and status effects, and ReturnToIdle clears
 * them and signals either animation completion or knockout. Initialize must run first, because it
 * creates the lists and picks the mask.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One fighter per player. During the ActionSelection state it queues actions from input, then the battle flow
/// resolves them slot by slot and health and status effects are applied.
/// </summary>
public class Character : MonoBehaviour
{
    [SerializeField] public GameObjectLibrary GameObjectLibrary;
    [SerializeField] public SpriteLibrary SpriteLibrary;

    private ActionFlyout _actionFlyout;
    private BattleManager _battleManager;
    private bool _hasInputAssigned;
    private InputManager _inputManager;
    /// <summary>
    /// These flags limit a turn to one queued Dodge and one queued Special. They are set in
    /// AddActionToQueue and cleared on removal or in ResetActions.
    /// </summary>
    private bool _isDodgeQueued;
    private bool _isSpecialQueued;
    private string _mask;
    private List<GameObject> _platforms;
    private List<BaseAction> _queuedActions;
    private StatusEffectHandler _statusEffectHandler;
    private GameObject _vfxHitSpark;
    public int Direction;
    private int _health = Consts.NUM_HEALTH;
    public int PlatformIndex;

    public event Action<int, BaseAction> OnActionAddedToQueue;
    public event Action<int> OnActionDisabled;
    public event Action<int> OnActionRemovedFromQueue;
    public event Action<bool> OnActionVisibility;
    public event Action OnCharacterAnimationComplete;
    public event Action<int> OnCharacterHurt;
    public event Action OnCharacterKnockout;

    public Dictionary<BattleActionType, BaseAction> ActionMap { get; private set; }
    public List<AttackData> Attacks { get; private set; }
    public List<AttackData> AttacksReceived { get; private set; }
    public List<GrabData> Grabs { get; private set; }
    public List<GrabData> GrabsReceived { get; private set; }

    /// <summary>
    /// Every assignment raises OnCharacterHurt with the new value, even when health did not drop. A
    /// value of zero or less also shows the defeated sprite and raises OnCharacterKnockout.
    /// CheckForHurt writes _health directly and raises its own events instead.
    /// </summary>
    public int Health
    {
        get => _health;
        set
        {
            _health = value;
            OnCharacterHurt?.Invoke(_health);

            if (_health <= 0)
            {
                SpriteChanger.Change("defeated");
                OnCharacterKnockout?.Invoke();
            }
        }
    }

    /// <summary>
    /// An equality check is enough because AddActionToQueue never lets the count pass
    /// Consts.NUM_ACTIONS_PER_TURN.
    /// </summary>
    public bool IsActionQueueFull => _queuedActions.Count == Consts.NUM_ACTIONS_PER_TURN;
    public bool IsAnimating { get; set; }
    /// <summary>
    /// This stays false until SetInput has attached an input manager.
    /// </summary>
    public bool IsKeyboard => _inputManager && _inputManager.IsKeyboard;
    public int PlayerIndex { get; private set; }
    public CharacterSpriteChanger SpriteChanger { get; private set; }

    public void Initialize(int playerIndex, BattleManager battleManager, List<GameObject> platforms)
    {
        PlayerIndex = playerIndex;
        _battleManager = battleManager;
        _platforms = platforms;
        Attacks = new List<AttackData>();
        AttacksReceived = new List<AttackData>();
        Grabs = new List<GrabData>();
        GrabsReceived = new List<GrabData>();
        _queuedActions = new List<BaseAction>();
        // A mask recorded during selection takes priority. Without one, player 0 falls back to
        // "themask" and any other index to "ninja".
        _mask = GameManager.Instance.CharacterSelectMask.ContainsKey(playerIndex)
            ? GameManager.Instance.CharacterSelectMask[playerIndex]
            : playerIndex == 0 ? "themask" : "ninja";
        // The map holds one template action per type, and queued entries are clones of these
        // templates.
        ActionMap = ActionFactory.GetActionMap(_mask);
        SpriteChanger = GetComponentInChildren<CharacterSpriteChanger>();
        SpriteChanger.Initialize(_mask);
        _actionFlyout = new ActionFlyout(this);
        _statusEffectHandler = GetComponent<StatusEffectHandler>();
        _statusEffectHandler.Initialize(this);
        // Player 0 faces +1 and any other player faces -1.
        Direction = playerIndex == 0 ? 1 : -1;
        PlatformIndex = playerIndex == 0
            ? Consts.PLAYER_1_START_INDEX
            : Consts.PLAYER_2_START_INDEX;
        // The fighter snaps to the starting platform's x at y 0. ReturnToIdle later tweens it back
        // to whichever platform PlatformIndex names.
        transform.position = new Vector3(_platforms[PlatformIndex].transform.position.x, 0.0f);
        ReturnToIdle();

        // Both join orders are covered. The static event catches managers that join later, and the
        // loop below offers the managers already present. SetInput filters them by index.
        InputManager.OnPlayerJoinedGlobal += SetInput;

        var inputManagers = GameManager.Instance.GetComponentsInChildren<InputManager>();
        foreach (var tempInputManager in inputManagers) SetInput(tempInputManager);
    }

    public void SetInput(InputManager inputManager)
    {
        // Only a manager with the matching player index is taken, and only the first one. Repeated
        // join events or the scan in Initialize therefore cannot subscribe the handlers twice.
        if (inputManager.PlayerIndex != PlayerIndex) return;
        if (_hasInputAssigned) return;
        _hasInputAssigned = true;
        _inputManager = inputManager;
        _inputManager.OnDirectionDown += OnPressDodge;
        _inputManager.OnDirectionLeft += OnPressMoveLeft;
        _inputManager.OnDirectionRight += OnPressMoveRight;
        _inputManager.OnDirectionUp += OnPressJump;
        _inputManager.OnFaceButtonEast += OnPressGrab;
        _inputManager.OnFaceButtonNorth += OnPressSpecial;
        _inputManager.OnFaceButtonSouth += OnPressDefend;
        _inputManager.OnFaceButtonWest += OnPressAttack;
        _inputManager.OnShoulderButton += OnPressCancel;

        GameManager.Instance.SoundManager.PlaySound("sfx_player_joined");
    }

    private void OnPressDodge() { AddActionToQueue(BattleActionType.Dodge); }
    private void OnPressMoveLeft() { AddActionToQueue(BattleActionType.MoveLeft); }
    private void OnPressMoveRight() { AddActionToQueue(BattleActionType.MoveRight); }
    private void OnPressJump() { AddActionToQueue(BattleActionType.Jump); }
    private void OnPressAttack() { AddActionToQueue(BattleActionType.Attack); }
    private void OnPressSpecial() { AddActionToQueue(BattleActionType.Special); }
    private void OnPressDefend() { AddActionToQueue(BattleActionType.Defend); }
    private void OnPressGrab() { AddActionToQueue(BattleActionType.Grab); }
    private void OnPressCancel() { RemoveActionFromQueue(); }

    public void AddActionToQueue(BattleActionType actionType)
    {
        // Input is ignored outside the ActionSelection state and once the queue holds
        // Consts.NUM_ACTIONS_PER_TURN entries.
        if (_battleManager.BattleState != BattleState.ActionSelection) return;
        if (_queuedActions.Count >= Consts.NUM_ACTIONS_PER_TURN) return;

        if (actionType == BattleActionType.Dodge)
        {
            if (_isDodgeQueued) return;
            _isDodgeQueued = true;
        }

        if (actionType == BattleActionType.Special)
        {
            if (_isSpecialQueued) return;
            _isSpecialQueued = true;
        }

        // Cloning keeps per-turn changes such as IsEnabled off the ActionMap template. The event
        // carries the slot index, so the third queued action reports 2.
        var tempAction = ActionMap[actionType].Clone();
        _queuedActions.Add(tempAction);
        OnActionAddedToQueue?.Invoke(_queuedActions.Count - 1, tempAction);
    }

    /// <summary>
    /// The queue works like a stack: only the last slot can be cancelled. If that last action has
    /// been disabled, nothing can be removed at all. Removing a Dodge or a Special-tier action
    /// frees its one-per-turn flag.
    /// </summary>
    private void RemoveActionFromQueue()
    {
        if (_battleManager.BattleState != BattleState.ActionSelection) return;
        if (_queuedActions.Count <= 0) return;
        var tempLastActionIndex = _queuedActions.Count - 1;
        if (!_queuedActions[tempLastActionIndex].IsEnabled) return;

        if (_queuedActions[tempLastActionIndex].Type == BattleActionType.Dodge)
            _isDodgeQueued = false;
        else if (_queuedActions[tempLastActionIndex].Tier == BattleActionTier.Special)
            _isSpecialQueued = false;

        _queuedActions.RemoveAt(tempLastActionIndex);
        OnActionRemovedFromQueue?.Invoke(tempLastActionIndex);
    }

    public BaseAction GetCurrentAction(int actionIndex)
    {
        // An empty slot returns null instead of throwing.
        return actionIndex < _queuedActions.Count ? _queuedActions[actionIndex] : null;
    }

    public void DisableAction(int actionIndex)
    {
        if (actionIndex >= _queuedActions.Count) return;
        var tempAction = _queuedActions[actionIndex];
        // The property pattern also rejects a null entry, and only actions with CanBeDisabled set
        // can be turned off.
        if (tempAction is not { CanBeDisabled: true }) return;
        _queuedActions[actionIndex].IsEnabled = false;
        OnActionDisabled?.Invoke(actionIndex);
    }

    /// <summary>
    /// Shows the queued action's icon in the flyout, or the x-mark icon if the action was disabled.
    /// </summary>
    public void RevealAction(int actionIndex)
    {
        if (actionIndex >= _queuedActions.Count) return;
        var tempAction = _queuedActions[actionIndex];
        if (tempAction == null) return;
        if (tempAction.IsEnabled)
        {
            _actionFlyout.Reveal(tempAction.IconName);
            return;
        }

        _actionFlyout.Reveal("ui_action_xmark");
    }

    /// <summary>
    /// Runs at the start of each turn. It empties the queue, frees the Dodge and Special flags, and
    /// lets status effects apply their turn-start processing.
    /// </summary>
    public void ResetActions()
    {
        _isDodgeQueued = false;
        _isSpecialQueued = false;
        _queuedActions.Clear();
        _statusEffectHandler.ProcessFromTurnStart();
    }

    public void Process(int actionIndex, Character opponent)
    {
        if (actionIndex >= _queuedActions.Count) return;
        var tempAction = _queuedActions[actionIndex];
        // A disabled action skips both its intent and the status-effect processing tied to its
        // type.
        if (!tempAction.IsEnabled) return;
        tempAction.ProcessIntent(this, opponent);
        _statusEffectHandler.ProcessFromAction(tempAction.Type);
    }

    public void ProcessConflict(int actionIndex, Character opponent)
    {
        if (actionIndex >= _queuedActions.Count) return;
        var tempAction = _queuedActions[actionIndex];
        if (!tempAction.IsEnabled) return;
        tempAction.ProcessConflict(this, opponent);
    }

    public void ProcessSuccess(int actionIndex, Character opponent)
    {
        if (actionIndex >= _queuedActions.Count) return;
        var tempAction = _queuedActions[actionIndex];
        if (!tempAction.IsEnabled) return;
        tempAction.ProcessSuccess(this, opponent);
    }

    /// <summary>
    /// Status effects tick only for filled slots, whether or not the action there is enabled. For
    /// example, with two queued actions, index 2 does nothing.
    /// </summary>
    public void ProcessTick(int actionIndex)
    {
        if (actionIndex >= _queuedActions.Count) return;
        _statusEffectHandler.ProcessFromTick();
    }

    /// <summary>
    /// IsAnimating stays true until ReturnToIdle runs. That happens either at the end of the
    /// action's animation or at once when the action is disabled.
    /// </summary>
    public void Animate(int actionIndex)
    {
        if (actionIndex >= _queuedActions.Count) return;
        IsAnimating = true;
        var tempAction = _queuedActions[actionIndex];

        if (tempAction.IsEnabled)
            tempAction.Animate(this, _platforms);
        else
            ReturnToIdle();
    }

    /// <summary>
    /// Applies received hits and sets up the hurt feedback. Attacks take precedence: if any attack
    /// was received, received grabs are ignored this time, though both lists are still cleared.
    /// Health never drops below 0. For example, at 5 health, hits of 2 and 1 leave 2, a loss of 3,
    /// which plays the heavy sound and a 1.5x hit spark. A loss of exactly 1 uses the light
    /// variants.
    /// </summary>
    public void CheckForHurt()
    {
        var tempOldHealth = _health;

        if (AttacksReceived.Count > 0)
        {
            for (var i = 0; i < AttacksReceived.Count; i++)
            {
                _health = Mathf.Max(0, _health - AttacksReceived[i].Damage);
                _statusEffectHandler.Add(AttacksReceived[i].StatusEffectType);
            }
        }
        else if (GrabsReceived.Count > 0)
        {
            for (var i = 0; i < GrabsReceived.Count; i++)
            {
                _health = Mathf.Max(0, _health - GrabsReceived[i].Damage);
                _statusEffectHandler.Add(GrabsReceived[i].StatusEffectType);
            }
        }

        // A thrown or pushed character is checked again when it lands, so the hits count once.
        AttacksReceived.Clear();
        GrabsReceived.Clear();

        if (_health < tempOldHealth)
        {
            if (tempOldHealth - _health > 1)
            {
                GameManager.Instance.SoundManager.PlaySound("sfx_hurt_1");
                _vfxHitSpark = Instantiate(
                    GameObjectLibrary.GetByName("vfx_hitspark"),
                    transform.position,
                    Quaternion.identity,
                    transform);
                _vfxHitSpark.transform.localScale *= 1.5f;
            }
            else
            {
                GameManager.Instance.SoundManager.PlaySound("sfx_hurt_2");
                _vfxHitSpark = Instantiate(
                    GameObjectLibrary.GetByName("vfx_hitspark_light"),
                    transform.position,
                    Quaternion.identity,
                    transform);
            }

            // Knockout is not raised here. The shake completes into ReturnToIdle, which raises it
            // when health is 0.
            OnCharacterHurt?.Invoke(_health);

            transform.DOShakePosition(0.5f, 0.5f).OnComplete(ReturnToIdle);
        }
        else
        {
            ReturnToIdle();
        }
    }

    /// <summary>
    /// Every animation path ends here. It wipes the per-slot hit lists, removes any lingering hit
    /// spark and tweens back to the platform named by PlatformIndex over 0.1 s. It then raises
    /// exactly one of OnCharacterAnimationComplete or OnCharacterKnockout, depending on whether
    /// health is above 0.
    /// </summary>
    public void ReturnToIdle()
    {
        Attacks.Clear();
        AttacksReceived.Clear();
        Grabs.Clear();
        GrabsReceived.Clear();
        IsAnimating = false;

        if (_vfxHitSpark) Destroy(_vfxHitSpark);

        transform.DOMove(new Vector3(_platforms[PlatformIndex].transform.position.x, 0.0f), 0.1f);

        if (_health > 0)
        {
            SpriteChanger.Change("idle");
            OnCharacterAnimationComplete?.Invoke();
        }
        else
        {
            SpriteChanger.Change("defeated");
            OnCharacterKnockout?.Invoke();
        }
    }

    public void SetVisibility(bool value)
    {
        SpriteChanger.SetVisibility(value);
        // Visibility also controls whether the flyout shows revealed actions.
        _actionFlyout.ShouldShowReveal = value;
        OnActionVisibility?.Invoke(value);
    }

    public bool CheckStatusEffect(StatusEffectType type)
    {
        return _statusEffectHandler.CheckStatusEffect(type);
    }

    public void ClearStatusEffects()
    {
        _statusEffectHandler.Clear();
    }

    public void OnDestroy()
    {
        // Without this, the static join event would keep a reference to this destroyed component
        // and keep calling SetInput on it.
        InputManager.OnPlayerJoinedGlobal -= SetInput;

        if (!_inputManager) return;
        _inputManager.OnDirectionDown -= OnPressDodge;
        _inputManager.OnDirectionLeft -= OnPressMoveLeft;
        _inputManager.OnDirectionRight -= OnPressMoveRight;
        _inputManager.OnDirectionUp -= OnPressJump;
        _inputManager.OnFaceButtonEast -= OnPressGrab;
        _inputManager.OnFaceButtonNorth -= OnPressSpecial;
        _inputManager.OnFaceButtonSouth -= OnPressDefend;
        _inputManager.OnFaceButtonWest -= OnPressAttack;
        _inputManager.OnShoulderButton -= OnPressCancel;
    }
}
