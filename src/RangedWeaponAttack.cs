/*
 * Throws the weapon object in one arc to a point `range` units along `direction` at ground height,
 * then destroys the object.
 */
using DG.Tweening;
using UnityEngine;

public class RangedWeaponAttack : MonoBehaviour
{
    private float _tossHeight = 1f;
    private float _tossDuration = 0.65f;

    public void Toss(Vector3 origin, int direction, float range)
    {
        // The target's x is measured from the object's current position, and its y is always 0.
        Vector3 toPosition = new Vector3(transform.position.x + (direction * range), 0, 0);
        transform.DOJump(toPosition, _tossHeight, 1, _tossDuration).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
