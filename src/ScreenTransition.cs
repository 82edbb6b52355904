/*
 * Drives the "_DissolveAmount" value on this object's Image material. Start sets it to 0,
 * TransitionIn tweens it up to 1 over two seconds, and TransitionOutTo tweens it back to 0 and
 * then runs a callback. Start must run before either transition, since it caches the Image.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScreenTransition : MonoBehaviour
{
    private const float DISSOLVE_DURATION = 2f;
    private Image _image;

    private void Start()
    {
        _image = GetComponent<Image>();
        _image.material.SetFloat("_DissolveAmount", 0f);
    }

    public void TransitionIn()
    {
        float dissolveValue = 0;
        // The tween animates a local float, and each update copies it into the material.
        DOTween.To(() => dissolveValue, x => dissolveValue = x, 1f, DISSOLVE_DURATION).OnUpdate(() =>
        {
            _image.material.SetFloat("_DissolveAmount", dissolveValue);
        });
    }
    
    public void TransitionOutTo(Action onComplete)
    {
        float dissolveValue = 1;
        DOTween.To(() => dissolveValue, x => dissolveValue = x, 0f, DISSOLVE_DURATION).OnUpdate(() =>
        {
            _image.material.SetFloat("_DissolveAmount", dissolveValue);
        }).OnComplete(() =>
        {
            // The callback runs only after the full two-second tween has finished.
            onComplete.Invoke();
        }); 
    }
}
