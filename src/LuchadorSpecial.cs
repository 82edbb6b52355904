/*
 * Luchador suplex: a CommonGrab with _throwDistance set to -1. Before the base animation, if an
 * opponent is set and a queued grab's throw platform equals the character's platform, the
 * character moves to that platform plus Direction.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuchadorSpecial : CommonGrab
{
	public LuchadorSpecial()
	{
		Tier = BattleActionTier.Special;
		Type = BattleActionType.Grab;
		IconName = "action_luchador_suplex";
		
		_throwDistance = -1;
	}

	public override BaseAction Clone()
	{
		return new LuchadorSpecial();
	}

	public override void Animate(Character character, List<GameObject> platforms)
	{
		if (_opponent != null)
		{
			for (int i = 0; i < character.Grabs.Count; i++)
			{
				if (character.PlatformIndex == character.Grabs[i].ThrowPlatformIndex)
				{
					character.PlatformIndex = character.Grabs[i].ThrowPlatformIndex + character.Direction;
				}
			}	
		}
		base.Animate(character, platforms);
	}
}
