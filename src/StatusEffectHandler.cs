/*
 * Holds a character's active status effects, at most one per type. Add restarts an existing
 * effect's timer or creates a new effect through the factory. The Process methods pass actions,
 * turn starts and ticks to every effect, and ticking also removes effects whose timer has reached
 * 0. Clear removes the effects' visuals and empties the list, and Initialize must run first to
 * create it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StatusEffectHandler : MonoBehaviour
{
    private Character _character;
    private List<BaseStatusEffect> _statusEffects;

    public void Initialize(Character character)
    {
        _character = character;
        _statusEffects = new List<BaseStatusEffect>();
    }

    public void Add(StatusEffectType type)
    {
        bool wasUpdated = false;
        // Re-adding a type that is already present restarts its timer instead of stacking a second
        // copy.
        for (int i = 0; i < _statusEffects.Count; i++)
        {
            if (_statusEffects[i].Type == type)
            {
                _statusEffects[i].ResetTimer();
                wasUpdated = true;

                break;
            }
        }

        // None is filtered out here because the factory returns null for it.
        if (!wasUpdated && type != StatusEffectType.None)
        {
            _statusEffects.Add(StatusEffectFactory.GetStatusEffect(type, _character, _character.GameObjectLibrary));
        }
    }

    public void ProcessFromAction(BattleActionType type)
    {
        _statusEffects.ForEach(item => item.ProcessFromAction(type));
    }

    public void ProcessFromTurnStart()
    {
        _statusEffects.ForEach(item => item.ProcessFromTurnStart());
    }

    public void ProcessFromTick()
    {
        // Iterates backwards so that RemoveAt does not shift an unvisited effect into the current
        // index.
        for (int i = _statusEffects.Count - 1; i >= 0; i--)
        {
            _statusEffects[i].ProcessFromTick();

            // Only a timer of exactly 0 removes the effect.
            if (_statusEffects[i].Timer == 0)
            {
                _statusEffects.RemoveAt(i);
            }
        }
    }

    public bool CheckStatusEffect(StatusEffectType type)
    {
        return _statusEffects.Any(item => item.Type == type);
    }

    public void Clear()
    {
        _statusEffects.ForEach(item => item.RemoveVfx());
        _statusEffects.Clear();
    }
}
