/*
 * Same movement as CommonMoveLeft, but with direction +1 and its own type and icon.
 */
using UnityEngine;

public class CommonMoveRight : CommonMoveLeft
{
    public CommonMoveRight()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.MoveRight;
        IconName = "action_common_moveright";

        _direction = 1;
    }

    public override BaseAction Clone()
    {
        return new CommonMoveRight();
    }
}
