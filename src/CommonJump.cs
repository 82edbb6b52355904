/*
 * Jump reuses all of CommonMoveLeft's movement and bounce-back logic, with a two-platform, higher
 * and longer arc. It moves whichever way the character faces.
 */
using UnityEngine;

public class CommonJump : CommonMoveLeft
{
    public CommonJump()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Jump;
        IconName = "action_common_jump";

        _distance = 2;
        _moveHeight = 3f;
        _moveDuration = 0.5f;

        _halfStepAmount = 0.25f;
        _bounceBackHeight = 0.25f;
        _bounceBackDuration = 0.25f;
    }

    public override BaseAction Clone()
    {
        return new CommonJump();
    }

    public override void ProcessIntent(Character character, Character opponent)
    {
        // Direction is copied from the character before every phase. The base class reads
        // _direction, and the facing can differ from the -1 the field starts with.
        _direction = character.Direction;
        base.ProcessIntent(character, opponent);
    }

    public override void ProcessConflict(Character character, Character opponent)
    {
        _direction = character.Direction;
        base.ProcessConflict(character, opponent);
    }

    public override void Animate(Character character, System.Collections.Generic.List<GameObject> platforms)
    {
        _direction = character.Direction;
        base.Animate(character, platforms);
    }

    protected override void PlayVisualsAndSounds(Character character)
    {
        character.SpriteChanger.Change("jump");
        GameManager.Instance.SoundManager.PlaySound("sfx_jump", 1);
    }
}
