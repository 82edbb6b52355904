/*
 * Grab-and-throw action. ProcessIntent records the platform it grabs and the platform the victim
 * would land on. ProcessSuccess keeps the opponent and marks it animating. Animate then plays a
 * full grab-and-throw, or a short miss hop when no success was reported. The stored opponent is
 * what separates the two cases, so ProcessSuccess must run before Animate for a hit to show.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CommonGrab : BaseAction
{
    protected StatusEffectType _statusEffectType;

    protected Character _opponent;

    protected int _damage = 1;
    protected int _range = 1;
    protected int _throwDistance = 2;

    protected float _hopHeight = 0.5f;
    protected float _hopDuration = 0.25f;

    protected float _thrownHeight = 1.5f;
    protected float _thrownDuration = 2 * 0.25f;

    public CommonGrab()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Grab;
        IconName = "action_common_grab";
    }

    public override BaseAction Clone()
    {
        return new CommonGrab();
    }

    public override void ProcessIntent(Character character, Character opponent)
    {
        // For each reach step i, the grab lands i+1 platforms ahead and the throw lands
        // i+_throwDistance ahead, with the throw clamped to the board. At platform 2 facing +1
        // this gives grab 3 and throw 4. At platform 1 facing -1 it gives grab 0 and a throw
        // clamped from -1 to 0.
        for (int i = 0; i < _range; i++)
        {
            int grabPlatformIndex = character.PlatformIndex + (character.Direction * (i + 1));
            int throwPlatformIndex = Mathf.Clamp(character.PlatformIndex + (character.Direction * (i + _throwDistance)), 0, Consts.NUM_PLATFORMS - 1);

            // Only the grab platform is bounds-checked; an off-board grab, such as facing -1 from
            // platform 0, records nothing.
            if (grabPlatformIndex >= 0 && grabPlatformIndex < Consts.NUM_PLATFORMS)
            {
                character.Grabs.Add(new GrabData() { GrabPlatformIndex = grabPlatformIndex, ThrowPlatformIndex = throwPlatformIndex, Damage = _damage, StatusEffectType = _statusEffectType });
            }
        }
    }

    public override void ProcessSuccess(Character character, Character opponent)
    {
        _opponent = opponent;
        _opponent.IsAnimating = true;
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound("sfx_grab", 1);

        if (_opponent != null)
        {
            Vector3 characterIntermediatePos = new Vector3(character.transform.position.x + (character.Direction * Consts.PLATFORM_WIDTH * 0.5f), 0, 0);
            Vector3 characterFinalPos = new Vector3(platforms[character.PlatformIndex].transform.position.x, 0, 0);

            // Three hops: first half a platform forward and low, then a high hop in place, then
            // back to the character's own platform x. The pose changes at the start of each hop.
            Sequence sequence = DOTween.Sequence();

            sequence
                .Append(character.transform.DOJump(characterIntermediatePos, _hopHeight * 0.5f, 1, _hopDuration)
                .SetEase(Ease.InCirc)
                .OnStart(() => character.SpriteChanger.Change("grab")));

            sequence
                .Append(character.transform.DOJump(characterIntermediatePos, _hopHeight * 2, 1, _hopDuration)
                .SetEase(Ease.InOutSine)
                .OnStart(() => character.SpriteChanger.Change("attack_upward")));

            sequence
                .Append(character.transform.DOJump(characterFinalPos, _hopHeight * 0.5f, 1, _hopDuration)
                .SetEase(Ease.OutQuad)
                .OnStart(() => character.SpriteChanger.Change("grab_throw")))
                .OnComplete(character.CheckForHurt);

            // Each received grab overwrites the opponent's platform, so the last entry in
            // GrabsReceived decides where it lands. With no entries the opponent stays where it
            // is.
            for (int i = 0; i < _opponent.GrabsReceived.Count; i++)
            {
                _opponent.PlatformIndex = Mathf.Clamp(_opponent.GrabsReceived[i].ThrowPlatformIndex, 0, Consts.NUM_PLATFORMS - 1);
            }

            Vector3 opponentThrownPos = new Vector3(platforms[_opponent.PlatformIndex].transform.position.x, 0, 0);

            // The throw starts 1.5 hop durations in (0.375 s by default), midway through the
            // grabber's second hop.
            _opponent.transform.DOJump(opponentThrownPos, _thrownHeight, 1, _thrownDuration)
                .SetDelay(_hopDuration * 1.5f)
                .OnStart(() =>
                {
                    _opponent.SpriteChanger.Change("hurt");
                    GameManager.Instance.SoundManager.PlaySound("sfx_grab_success", 1);
                })
                .SetEase(Ease.InOutSine)
                .OnComplete(_opponent.CheckForHurt);
        }
        else
        {
            character.SpriteChanger.Change("grab");

            character.transform
                .DOJump(character.transform.position, _hopHeight, 1, _hopDuration)
                .SetEase(Ease.InCirc)
                .OnComplete(character.CheckForHurt);
        }
    }
}
