/*
 * Builds, for a mask name, the table that maps each battle action slot to the action object a
 * character uses for it. Every recognised mask fills the same eight slots. Dodge, MoveLeft and
 * MoveRight always get the shared Common classes, and Attack and Special always get a
 * mask-specific class. Jump, Defend and Grab vary per mask between shared and mask-specific
 * classes. A fresh set of action objects is created on every call, so maps from separate calls
 * never share the state those classes keep between their intent, conflict and animation steps.
 */
using System.Collections.Generic;

public class ActionFactory
{
	/// <summary>
	/// Returns a new dictionary with eight entries for any of the eight recognised names, and null
	/// for anything else. That includes a null name, which goes to default. Callers must check for
	/// null before indexing the result.
	/// </summary>
	public static Dictionary<BattleActionType, BaseAction> GetActionMap(string mask)
	{
		Dictionary<BattleActionType, BaseAction> map = new Dictionary<BattleActionType, BaseAction>();
		// Matching is exact and case-sensitive, so "Ninja" or " ninja" falls through to default
		// and yields null.
		switch (mask)
		{
			// Hacker and luchador are the only masks with their own Jump class; every other mask
			// uses CommonJump.
			case "hacker":
                // Dictionary.Add throws on a repeated key, so each case must add every
                // BattleActionType at most once. A duplicated slot line would fail on the first
                // call for that mask.
                map.Add(BattleActionType.Dodge, new CommonDodge());
                map.Add(BattleActionType.Jump, new HackerJump());
                map.Add(BattleActionType.MoveLeft, new CommonMoveLeft());
                map.Add(BattleActionType.MoveRight, new CommonMoveRight());
                map.Add(BattleActionType.Attack, new HackerAttack());
                map.Add(BattleActionType.Defend, new HackerDefend());
                map.Add(BattleActionType.Grab, new CommonGrab());
                map.Add(BattleActionType.Special, new HackerSpecial());
				break;
            case "luchador":
                map.Add(BattleActionType.Dodge, new CommonDodge());
                map.Add(BattleActionType.Jump, new LuchadorJump());
                map.Add(BattleActionType.MoveLeft, new CommonMoveLeft());
                map.Add(BattleActionType.MoveRight, new CommonMoveRight());
                map.Add(BattleActionType.Attack, new LuchadorAttack());
                map.Add(BattleActionType.Defend, new CommonDefend());
                map.Add(BattleActionType.Grab, new LuchadorGrab());
                map.Add(BattleActionType.Special, new LuchadorSpecial());
                break;
            case "ninja":
                map.Add(BattleActionType.Dodge, new CommonDodge());
                map.Add(BattleActionType.Jump, new CommonJump());
                map.Add(BattleActionType.MoveLeft, new CommonMoveLeft());
                map.Add(BattleActionType.MoveRight, new CommonMoveRight());
                map.Add(BattleActionType.Attack, new NinjaAttack());
                map.Add(BattleActionType.Defend, new NinjaDefend());
                map.Add(BattleActionType.Grab, new NinjaGrab());
                map.Add(BattleActionType.Special, new NinjaSpecial());
                break;
            case "plaguedoctor":
                map.Add(BattleActionType.Dodge, new CommonDodge());
                map.Add(BattleActionType.Jump, new CommonJump());
                map.Add(BattleActionType.MoveLeft, new CommonMoveLeft());
                map.Add(BattleActionType.MoveRight, new CommonMoveRight());
                map.Add(BattleActionType.Attack, new PlagueDoctorAttack());
                map.Add(BattleActionType.Defend, new CommonDefend());
                map.Add(BattleActionType.Grab, new PlagueDoctorGrab());
                map.Add(BattleActionType.Special, new PlagueDoctorSpecial());
                break;
            case "pyromancer":
                map.Add(BattleActionType.Dodge, new CommonDodge());
                map.Add(BattleActionType.Jump, new CommonJump());
                map.Add(BattleActionType.MoveLeft, new CommonMoveLeft());
                map.Add(BattleActionType.MoveRight, new CommonMoveRight());
                map.Add(BattleActionType.Attack, new PyromancerAttack());
                map.Add(BattleActionType.Defend, new CommonDefend());
                map.Add(BattleActionType.Grab, new PyromancerGrab());
                map.Add(BattleActionType.Special, new PyromancerSpecial());
                break;
            case "slasher":
                map.Add(BattleActionType.Dodge, new CommonDodge());
                map.Add(BattleActionType.Jump, new CommonJump());
                map.Add(BattleActionType.MoveLeft, new CommonMoveLeft());
                map.Add(BattleActionType.MoveRight, new CommonMoveRight());
                map.Add(BattleActionType.Attack, new SlasherAttack());
                map.Add(BattleActionType.Defend, new SlasherDefend());
                map.Add(BattleActionType.Grab, new CommonGrab());
                map.Add(BattleActionType.Special, new SlasherSpecial());
                break;
            case "themask":
                map.Add(BattleActionType.Dodge, new CommonDodge());
                map.Add(BattleActionType.Jump, new CommonJump());
                map.Add(BattleActionType.MoveLeft, new CommonMoveLeft());
                map.Add(BattleActionType.MoveRight, new CommonMoveRight());
                map.Add(BattleActionType.Attack, new TheMaskAttack());
                map.Add(BattleActionType.Defend, new TheMaskDefend());
                map.Add(BattleActionType.Grab, new CommonGrab());
                map.Add(BattleActionType.Special, new TheMaskSpecial());
                break;
            case "tiki":
                map.Add(BattleActionType.Dodge, new CommonDodge());
                map.Add(BattleActionType.Jump, new CommonJump());
                map.Add(BattleActionType.MoveLeft, new CommonMoveLeft());
                map.Add(BattleActionType.MoveRight, new CommonMoveRight());
                map.Add(BattleActionType.Attack, new TikiAttack());
                map.Add(BattleActionType.Defend, new TikiDefend());
                map.Add(BattleActionType.Grab, new TikiGrab());
                map.Add(BattleActionType.Special, new TikiSpecial());
                break;
            // Unknown names give null rather than an empty map, so indexing the result throws
            // NullReferenceException instead of KeyNotFoundException.
            default:
                return null;
		}

		// Reached only after one of the named cases, so a non-null result always holds exactly
		// eight entries.
		return map;
	}
}
