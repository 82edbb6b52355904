/*
 * Start wires every character's queue, completion and knockout events to this manager. Filling the
 * last queue starts a chain of DOVirtual.DelayedCall steps: RevealSlot, then ProcessSlot, then the
 * completion handler, then EndSlot, which schedules the next RevealSlot or EndTurn. BattleState
 * and _actionIndex hold the chain's state, and every step reads them. The four phases run in a
 * fixed order within each slot.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Runs a battle: action selection until every queue is full, then each slot in turn (reveal,
/// phases, animation, tick), then the next turn, until a character is knocked out.
/// </summary>
public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Both delays are in seconds. REVEAL_DURATION is the gap between showing a slot's actions and
    /// resolving them; SLOT_PAUSE separates slots and turns.
    /// </summary>
    private const float REVEAL_DURATION = 0.75f;
    private const float SLOT_PAUSE = 0.5f;

    /// <summary>
    /// Moves resolve before combat, so attacks are checked against the platforms the characters
    /// have just moved to. Jumps resolve after combat.
    /// </summary>
    private static readonly BattleActionPhase[] PHASES =
    {
        BattleActionPhase.Move,
        BattleActionPhase.MoveRelative,
        BattleActionPhase.Combat,
        BattleActionPhase.Jump
    };

    /// <summary>
    /// The array index is the player index passed to Character.Initialize. With two entries,
    /// GetOpponent pairs 0 with 1 and 1 with 0.
    /// </summary>
    [SerializeField] private CharacterViews[] _characterViews;
    [SerializeField] private List<GameObject> _platforms;
    [SerializeField] private SpriteLibrary _spriteLibrary;

    /// <summary>
    /// The slot being resolved. It runs from 0 to NUM_ACTIONS_PER_TURN - 1 and restarts at 0 when
    /// all queues fill.
    /// </summary>
    private int _actionIndex;
    private bool _isWaitingForAnimation;

    public BattleState BattleState { get; private set; }

    private void Start()
    {
        for (var i = 0; i < _characterViews.Length; i++)
        {
            var tempViews = _characterViews[i];
            tempViews.Character.Initialize(i, this, _platforms);
            tempViews.HealthBar.Initialize(tempViews.Character);
            tempViews.ActionQueue.Initialize(tempViews.Character, _spriteLibrary);
            tempViews.Controls.Initialize(tempViews.Character, _spriteLibrary);

            tempViews.Character.OnActionAddedToQueue += OnActionAddedToQueue;
            tempViews.Character.OnCharacterAnimationComplete += OnCharacterAnimationComplete;
            // A knockout goes through the same handler as a finished animation, so it also
            // triggers the check that ends the slot.
            tempViews.Character.OnCharacterKnockout += OnCharacterAnimationComplete;
        }

        // Facing is set once before the first selection, so both characters start turned toward
        // each other.
        FaceOpponents();
        BattleState = BattleState.ActionSelection;
    }

    private Character GetCharacter(int playerIndex)
    {
        return _characterViews[playerIndex].Character;
    }

    private Character GetOpponent(int playerIndex)
    {
        // The opponent is the next view, wrapping around. With two views, 0 maps to 1 and 1 maps
        // to 0.
        return _characterViews[(playerIndex + 1) % _characterViews.Length].Character;
    }

    private void OnActionAddedToQueue(int index, BaseAction action)
    {
        // Actions queued while a slot is resolving or after the battle has ended do not start
        // processing.
        if (BattleState != BattleState.ActionSelection) return;
        // Processing waits for the last queue to fill, whichever player fills it.
        if (!_characterViews.All(item => item.Character.IsActionQueueFull)) return;

        // The state changes before the delayed call, so further additions during SLOT_PAUSE are
        // ignored.
        BattleState = BattleState.ActionProcess;
        _actionIndex = 0;
        DOVirtual.DelayedCall(SLOT_PAUSE, RevealSlot);
    }

    private void RevealSlot()
    {
        foreach (var tempViews in _characterViews)
        {
            // The character and its queue view are both told which slot to reveal.
            tempViews.Character.RevealAction(_actionIndex);
            tempViews.ActionQueue.RevealAction(_actionIndex);
        }

        DOVirtual.DelayedCall(REVEAL_DURATION, ProcessSlot);
    }

    private void ProcessSlot()
    {
        foreach (var tempPhase in PHASES) ProcessPhase(tempPhase);

        // Completion events raised while the characters start animating (a disabled action
        // returns to idle at once) are ignored until every character has been told to animate.
        foreach (var tempViews in _characterViews) tempViews.Character.Animate(_actionIndex);

        _isWaitingForAnimation = true;
        // The handler is called directly, so a slot in which no character is animating ends right
        // away instead of waiting for an event.
        OnCharacterAnimationComplete();
    }

    /// <summary>
    /// Both characters raise completion, and some raise it more than once, so the waiting flag
    /// lets the slot go on exactly once.
    /// </summary>
    private void OnCharacterAnimationComplete()
    {
        if (!_isWaitingForAnimation) return;
        // The slot goes on only when no character is still animating, whichever character raised
        // the event.
        if (_characterViews.Any(item => item.Character.IsAnimating)) return;

        _isWaitingForAnimation = false;
        EndSlot();
    }

    private void EndSlot()
    {
        // Health is checked only after every character's tick for this slot has run.
        foreach (var tempViews in _characterViews) tempViews.Character.ProcessTick(_actionIndex);

        // If both characters drop to 0 in the same slot, the battle still ends, and neither gets
        // the victory pose.
        if (_characterViews.Any(item => item.Character.Health <= 0))
        {
            EndBattle();
            return;
        }

        _actionIndex++;

        // For example, after slot 2 the index becomes 3, which equals NUM_ACTIONS_PER_TURN, so the
        // turn ends instead of revealing a slot.
        if (_actionIndex < Consts.NUM_ACTIONS_PER_TURN)
            DOVirtual.DelayedCall(SLOT_PAUSE, RevealSlot);
        else
            DOVirtual.DelayedCall(SLOT_PAUSE, EndTurn);
    }

    private void EndTurn()
    {
        foreach (var tempViews in _characterViews)
        {
            tempViews.Character.ResetActions();
            tempViews.ActionQueue.ResetActions();
        }

        // Returning to ActionSelection lets OnActionAddedToQueue start the next turn once the
        // queues fill again.
        BattleState = BattleState.ActionSelection;
    }

    private void EndBattle()
    {
        // No further delayed call is scheduled, and OnActionAddedToQueue ignores input in this
        // state, so the battle stays ended.
        BattleState = BattleState.BattleEnd;

        foreach (var tempViews in _characterViews)
        {
            if (tempViews.Character.Health > 0)
                tempViews.Character.SpriteChanger.Change(CharacterAnimations.Victory);
        }
    }

    private void ProcessPhase(BattleActionPhase phase)
    {
        // Moves can cross, so facing is refreshed before every phase.
        FaceOpponents();

        // Records which characters acted in this phase, so that only they resolve a conflict.
        var tempHasActed = new bool[_characterViews.Length];

        for (var i = 0; i < _characterViews.Length; i++)
        {
            var tempAction = GetCharacter(i).GetCurrentAction(_actionIndex);
            // Skips an empty slot, a disabled action, or an action that belongs to another phase.
            if (tempAction is not { IsEnabled: true } || GetPhase(tempAction.Type) != phase) continue;

            GetCharacter(i).Process(_actionIndex, GetOpponent(i));
            tempHasActed[i] = true;
        }

        if (phase == BattleActionPhase.Combat)
        {
            ProcessCombat();
            return;
        }

        // Decided before any conflict runs, since a conflict moves the characters apart again.
        var tempIsConflict = GetCharacter(0).PlatformIndex == GetOpponent(0).PlatformIndex;
        if (!tempIsConflict) return;

        for (var i = 0; i < _characterViews.Length; i++)
        {
            if (tempHasActed[i]) GetCharacter(i).ProcessConflict(_actionIndex, GetOpponent(i));
        }
    }

    /// <summary>
    /// A Defend blocks every attack but no grab; a Dodge avoids Normal-tier attacks and grabs only.
    /// </summary>
    private void ProcessCombat()
    {
        // Each character takes the attacker's role in turn, character 0 first. Its attacks are
        // matched against where the opponent stands right now.
        for (var i = 0; i < _characterViews.Length; i++)
        {
            var tempCharacter = GetCharacter(i);
            var tempOpponent = GetOpponent(i);
            var tempAction = tempCharacter.GetCurrentAction(_actionIndex);
            if (tempAction is not { IsEnabled: true }) continue;

            var tempOpponentAction = tempOpponent.GetCurrentAction(_actionIndex);
            var tempIsDefending = tempOpponentAction is { IsEnabled: true, Type: BattleActionType.Defend };
            var tempIsDodging = tempOpponentAction is { IsEnabled: true, Type: BattleActionType.Dodge }
                && tempAction.Tier == BattleActionTier.Normal;
            // Taken once, because a successful defend can move the opponent onto another target.
            var tempOpponentPlatformIndex = tempOpponent.PlatformIndex;

            // Every matching attack counts separately. For example, two attacks on the opponent's
            // platform give two defend successes, or two received attacks.
            foreach (var tempAttack in tempCharacter.Attacks.Where(item => item.PlatformIndex == tempOpponentPlatformIndex).ToList())
            {
                if (tempIsDefending)
                {
                    // On a block, the defender's success is processed and the attack is never
                    // added to AttacksReceived.
                    tempOpponent.ProcessSuccess(_actionIndex, tempCharacter);
                }
                else if (!tempIsDodging)
                {
                    tempOpponent.AttacksReceived.Add(tempAttack);
                    tempCharacter.ProcessSuccess(_actionIndex, tempOpponent);
                }
            }

            foreach (var tempGrab in tempCharacter.Grabs.Where(item => item.GrabPlatformIndex == tempOpponentPlatformIndex).ToList())
            {
                // Defending does not stop grabs; only a dodge against a Normal-tier action does.
                if (tempIsDodging) continue;

                tempOpponent.GrabsReceived.Add(tempGrab);
                tempCharacter.ProcessSuccess(_actionIndex, tempOpponent);
            }
        }
    }

    private void FaceOpponents()
    {
        for (var i = 0; i < _characterViews.Length; i++)
        {
            var tempCharacter = GetCharacter(i);
            var tempOpponent = GetOpponent(i);

            // On a shared platform the character keeps its facing.
            if (tempOpponent.PlatformIndex != tempCharacter.PlatformIndex)
                tempCharacter.Direction = tempOpponent.PlatformIndex > tempCharacter.PlatformIndex ? 1 : -1;

            var tempScale = tempCharacter.transform.localScale;
            // Setting x scale to Direction mirrors the character when Direction is -1.
            tempCharacter.transform.localScale = new Vector3(tempCharacter.Direction, tempScale.y, tempScale.z);
        }
    }

    private static BattleActionPhase GetPhase(BattleActionType type)
    {
        switch (type)
        {
            case BattleActionType.MoveLeft:
            case BattleActionType.MoveRight:
                return BattleActionPhase.Move;

            case BattleActionType.MoveRelative:
                return BattleActionPhase.MoveRelative;

            case BattleActionType.Jump:
                return BattleActionPhase.Jump;

            // Attack, Defend, Dodge and Grab; specials take the Type of what they do.
            default:
                return BattleActionPhase.Combat;
        }
    }

    private void OnDestroy()
    {
        foreach (var tempViews in _characterViews)
        {
            // Skips characters that Unity has already destroyed before the manager itself.
            if (!tempViews.Character) continue;

            tempViews.Character.OnActionAddedToQueue -= OnActionAddedToQueue;
            tempViews.Character.OnCharacterAnimationComplete -= OnCharacterAnimationComplete;
            tempViews.Character.OnCharacterKnockout -= OnCharacterAnimationComplete;
        }
    }
}
