/*
 * Plain block action. ProcessSuccess marks the block as having worked, and Animate later reads
 * that flag to pick the success or normal sound before holding the defend pose.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CommonDefend : BaseAction
{
    protected bool _isSuccess = false;

    protected int _range = 1;

    protected float _duration = 2 * 0.375f;

    public CommonDefend()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Defend;
        IconName = "action_common_defend";
    }

    public override BaseAction Clone()
    {
        return new CommonDefend();
    }

    public override void ProcessSuccess(Character character, Character opponent)
    {
        _isSuccess = true;
        base.ProcessSuccess(character, opponent);
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound(_isSuccess ? "sfx_defend_success" : "sfx_defend", 1);

        character.SpriteChanger.Change("defend");

        // CheckForHurt runs after a fixed 0.75 seconds (2 × 0.375) rather than at the end of a
        // tween.
        DOVirtual.DelayedCall(_duration, character.CheckForHurt);
    }
}
