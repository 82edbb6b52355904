/*
 * Dodge only animates: it adds no attacks or grabs and moves nothing. It plays its sound and pose,
 * then calls CheckForHurt after 0.75 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CommonDodge : BaseAction
{
    protected int _range = 1;

    protected float _duration = 2 * 0.375f;

    public CommonDodge()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Dodge;
        IconName = "action_common_dodge";
    }

    public override BaseAction Clone()
    {
        return new CommonDodge();
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound("sfx_dodge", 1);

        character.SpriteChanger.Change("dodge");

        // Same fixed delay as CommonDefend.
        DOVirtual.DelayedCall(_duration, character.CheckForHurt);
    }
}
