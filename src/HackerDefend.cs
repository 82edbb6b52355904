/*
 * Hacker's block, which swaps places with the opponent on success. ProcessSuccess stores the
 * opponent as well as setting the base success flag. Animate always grows and removes a shield
 * sprite. It then either shrinks, moves and regrows both fighters onto each other's platforms, or,
 * with no stored opponent, falls back to CommonDefend's timed pose.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HackerDefend : CommonDefend
{
    private const float ITEM_SCALE = 1f;

    private Character _opponent;

    private string _itemName = "item_shield";

    protected int _distance = 1;

    protected float _moveDuration = 0.5f;

    public HackerDefend()
    {
        Tier = BattleActionTier.Normal;
        Type = BattleActionType.Defend;
        IconName = "action_hacker_firewall";
    }

    public override BaseAction Clone()
    {
        return new HackerDefend();
    }

    public override void ProcessSuccess(Character character, Character opponent)
    {
        _opponent = opponent;
        base.ProcessSuccess(character, opponent);
    }

    public override void Animate(Character character, List<GameObject> platforms)
    {
        GameManager.Instance.SoundManager.PlaySound(_isSuccess ? "sfx_defend_success" : "sfx_defend", 1);

        // Item grow
        {
            GameObject itemReference = character.GameObjectLibrary.GetByName(_itemName);
            if (itemReference != null)
            {
                var itemObject = Object.Instantiate(itemReference);
                var spriteRenderer = itemObject.GetComponent<SpriteRenderer>();
                spriteRenderer.sprite = character.SpriteLibrary.GetByName(IconName);

                // The shield appears one world unit toward the facing direction and grows to the
                // character's own scale over the inherited 0.75 s duration.
                itemObject.transform.position = new Vector3(character.transform.position.x + character.Direction, 0, 0);
                itemObject.transform.localScale = Vector3.zero;

                itemObject.transform.DOScale(character.transform.localScale * ITEM_SCALE, _duration)
                    .SetEase(Ease.OutElastic)
                    .OnComplete(() => Object.Destroy(itemObject));
            }
        }

        // Character pose
        character.SpriteChanger.Change("defend");

        if (_opponent != null)
        {
            // Platform indexes are swapped before any tween runs. With the character on 1 and the
            // opponent on 3, the indexes become 3 and 1 at once, and the transforms catch up
            // later.
            var oldPlatform = _opponent.PlatformIndex;
            _opponent.PlatformIndex = character.PlatformIndex;
            character.PlatformIndex = oldPlatform;

            Sequence sequence = DOTween.Sequence();

            // Both fighters shrink to zero, are placed at their new platforms' x with y 0, and
            // grow back to scale one. CheckForHurt is called only for the character.
            sequence
                .Append(character.transform.DOScale(Vector3.zero, _moveDuration).SetEase(Ease.InBack))
                .AppendCallback(() =>
                {
                    character.transform.position = new Vector3(platforms[character.PlatformIndex].transform.position.x, 0, 0);
                })
                .Join(_opponent.transform.DOScale(Vector3.zero, _moveDuration).SetEase(Ease.InBack))
                .AppendCallback(() =>
                {
                    _opponent.transform.position = new Vector3(platforms[_opponent.PlatformIndex].transform.position.x, 0, 0);
                })
                .Append(character.transform.DOScale(Vector3.one, _moveDuration).SetEase(Ease.OutBack))
                .Join(_opponent.transform.DOScale(Vector3.one, _moveDuration).SetEase(Ease.OutBack))
                .OnComplete(character.CheckForHurt);
        }
        else
        {
            base.Animate(character, platforms);
        }
    }
}
