/*
 * A CommonJump with its own icon and CanBeDisabled set to false.
 */
using UnityEngine;

public class HackerJump : CommonJump
{
    public HackerJump()
    {
        IconName = "action_hacker_jump";
        CanBeDisabled = false;
    }

    public override BaseAction Clone()
    {
        return new HackerJump();
    }
}
