/*
 * Draws a fighter as two sprites. The mask sprite is chosen once in Initialize. Change swaps the
 * body sprite by animation key and moves the mask to that body's MaskOffset, so the mask follows
 * each pose.
 */
using UnityEngine;

public class CharacterSpriteChanger : MonoBehaviour
{
    [SerializeField] private CharacterSprites _charSprites;
    [SerializeField] private SpriteRenderer _body;
    [SerializeField] private SpriteRenderer _mask;

    public void Initialize(string mask)
    {
        _mask.sprite = _charSprites.GetMaskByKey(mask)?.Sprite;
        Change("idle");
    }

    public void Change(string animation)
    {
        var tempBody = _charSprites.GetBodyByKey(animation);
        _body.sprite = tempBody?.Sprite;
        _mask.transform.localPosition = new Vector3(tempBody.MaskOffset.x, tempBody.MaskOffset.y);
    }

    public void SetVisibility(bool value)
    {
        _body.enabled = value;
        _mask.enabled = value;
    }
}
