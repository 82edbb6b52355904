/*
 * Base for battle actions. Subclasses set tier, type and icon in their constructors and override
 * only the intent, conflict, success and animation hooks they need; the others stay empty.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseAction
{
	public BattleActionTier Tier { get; protected set; }
    public BattleActionType Type { get; protected set; }

    public string IconName { get; protected set; }

    public bool CanBeDisabled { get; protected set; } = true;

    public bool IsEnabled = true;

    public abstract BaseAction Clone();

    public virtual void ProcessIntent(Character character, Character opponent) { }
    public virtual void ProcessConflict(Character character, Character opponent) { }
    public virtual void ProcessSuccess(Character character, Character opponent) { }
    public virtual void Animate(Character character, List<GameObject> platforms) { }
}
