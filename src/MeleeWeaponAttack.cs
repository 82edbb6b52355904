/*
 * Animates a melee weapon swing and then destroys its own object. Initialize sets the weapon
 * sprite from the character's library, offsets the sprite by half its width, and uses the
 * character's direction as the sprite's y scale. It also places the object one unit ahead of the
 * character. Play then repositions the object from an origin, sets its starting angle, and chains
 * three rotation tweens: a pull-back, a swing past the end angle, and a settle onto it.
 */
using DG.Tweening;
using UnityEngine;

public class MeleeWeaponAttack : MonoBehaviour
{
    [SerializeField] private float _arcAngle = 240f;    // total swing angle
    [SerializeField] private float _anticipationAngle;    // how far back before the swing
    [SerializeField] private float _anticipationTime = 0.16f;
    [SerializeField] private float _swingTime = 0.18f;
    [SerializeField] private float _followTime = 0.08f;

    [SerializeField] private float _forwardOffset = 0.5f;    // how far from the character's center it begins

    public void Initialize(Character character, string iconName)
    {
        GameObject spriteObject = ObjectUtils.GetChildByName(gameObject, "sprite");
        SpriteRenderer spriteRenderer = spriteObject.GetComponent<SpriteRenderer>();

        spriteRenderer.sprite = character.SpriteLibrary.GetByName(iconName);
        spriteObject.transform.position = new Vector3(spriteRenderer.bounds.size.x * .5f, 0, 0);    // artwork sits on ground
        spriteObject.transform.localScale = new Vector3(1, character.Direction, 1);   // face direction

        // Play sets the position again, so this placement holds only until Play runs.
        transform.position = new Vector3(character.transform.position.x + (character.Direction * 1f), 0, 0);
    }

    public void Play(Vector3 origin, bool facingRight)
    {
        float direction = facingRight ? 1f : -1f;
        // The swing pivot sits _forwardOffset units ahead of the origin and half a unit below it.
        transform.position = origin + new Vector3(direction * _forwardOffset, -.5f, 0f);

        // open angle in front of character
        float openAngle = facingRight ? (180f - (_arcAngle / 2f)) : (_arcAngle / 2f);
        // With the default 240-degree arc, facing right gives openAngle 60, swingAngle 300 and
        // followThroughAngle 310. Facing left gives 120, -120 and -130. backAngle moves
        // _anticipationAngle away from the swing, and it equals openAngle when that field is 0.
        float backAngle = openAngle + (facingRight ? -_anticipationAngle : _anticipationAngle);
        float swingAngle = facingRight ? (180f + (_arcAngle / 2f)) : (-_arcAngle / 2f);
        // Overshoots the final angle by 10 degrees in the swing direction, and the last tween
        // settles back to swingAngle.
        float followThroughAngle = swingAngle - (facingRight ? -10f : 10f);

        transform.rotation = Quaternion.Euler(0f, 0f, openAngle);
        transform.localScale = Vector3.one * .8f;
        // The scale grows from 0.8 to 1.1 over the anticipation time, running alongside the
        // sequence rather than inside it.
        transform.DOScale(1.1f, _anticipationTime);

        Sequence seq = DOTween.Sequence();
        seq.Append(
            transform
                .DORotate(new Vector3(0f, 0f, backAngle), _anticipationTime, RotateMode.Fast)
                .SetEase(Ease.OutQuad)
        );

        seq.Append(
            transform
                .DORotate(new Vector3(0f, 0f, followThroughAngle), _swingTime, RotateMode.FastBeyond360)
                .SetEase(Ease.OutCubic)
        );

        seq.Append(
            transform
                .DORotate(new Vector3(0f, 0f, swingAngle), _followTime, RotateMode.Fast)
                .SetEase(Ease.OutQuad)
        );

        // The object lives until the settle tween ends, which takes 0.42 seconds with the default
        // times.
        seq.OnComplete(() => Destroy(gameObject));
    }
}
