/*
 * Floats an action's icon up above a character when the action is revealed. The constructor makes
 * one hidden, slightly transparent copy of the "item_base" prefab. Each Reveal loads the named
 * sprite, scales it to fit a one-by-one unit box and places it at the character's x. It then
 * tweens the icon from height 1.5 to 2.5 over 0.75 seconds and hides it again. The same object is
 * reused for every reveal.
 */
using DG.Tweening;
using UnityEngine;

public class ActionFlyout
{
    private const float START_YPOS = 1.5f;
    private const float TARGET_YPOS = 2.5f;
    private const float DURATION = .75f;

    private Character _character;
    private GameObject _actionIconObject;
    private SpriteRenderer _spriteRenderer;

    private readonly Vector2 SPRITE_DIMENSIONS = new Vector2(1, 1);

    public bool ShouldShowReveal = true;

    public ActionFlyout(Character character)
    {
        _character = character;

        GameObject flyoutPrefab = character.GameObjectLibrary.GetByName("item_base");
        // The icon object and its renderer are created only when the library returns the prefab.
        if (flyoutPrefab != null)
        {
            _actionIconObject = Object.Instantiate(flyoutPrefab);
            _spriteRenderer = _actionIconObject.GetComponent<SpriteRenderer>();
            // An alpha of 0.8 leaves the icon slightly see-through.
            _spriteRenderer.color = new Color(1f, 1f, 1f, .8f);
            _actionIconObject.SetActive(false);
        }
    }

    public void Reveal(string iconName)
    {
        // When false, Reveal does nothing and no icon appears above the character.
        if (ShouldShowReveal)
        {
            LoadSpriteAndFitToBounds(iconName);

            _actionIconObject.SetActive(true);
            _actionIconObject.transform.position = new Vector3(_character.transform.position.x, START_YPOS, 0);
            _actionIconObject.transform.DOMoveY(TARGET_YPOS, DURATION).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _actionIconObject.SetActive(false);
            });
        }
    }

    private void LoadSpriteAndFitToBounds(string iconName)
    {
        _spriteRenderer.sprite = _character.SpriteLibrary.GetByName(iconName);
        // When no sprite is found, the scale from the previous reveal is left unchanged.
        if (_spriteRenderer.sprite == null)
        {
            return;
        }

        float spriteWidth = _spriteRenderer.sprite.bounds.size.x;
        float spriteHeight = _spriteRenderer.sprite.bounds.size.y;

        float xRatio = SPRITE_DIMENSIONS.x / spriteWidth;
        float yRatio = SPRITE_DIMENSIONS.y / spriteHeight;
        // The smaller ratio is used so the whole sprite fits inside the box. For example, a 2 by
        // 0.5 sprite gives ratios 0.5 and 2, so the scale is 0.5 and the sprite draws at 1 by
        // 0.25.
        float fitRatio = Mathf.Min(xRatio, yRatio);

        _spriteRenderer.transform.localScale = new Vector3(fitRatio, fitRatio, 1f);
    }
}
