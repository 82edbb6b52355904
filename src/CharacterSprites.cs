using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mask sprites by mask key and the body sprites by animation label.
/// </summary>
public class CharacterSprites : ScriptableObject
{
    [SerializeField] private List<MaskSprite> _masks;
    [SerializeField] private List<BodySprite> _bodies;

    public MaskSprite GetMaskByKey(string mask)
    {
        return _masks.Find(item => item.Key == mask);
    }

    public BodySprite GetBodyByKey(string animation)
    {
        return _bodies.Find(item => item.Key == animation);
    }

    [Serializable]
    public class MaskSprite
    {
        public string Key;
        public Sprite Sprite;
    }

    /// <summary>
    /// MaskOffset places the mask on this pose's head.
    /// </summary>
    [Serializable]
    public class BodySprite
    {
        public string Key;
        public Sprite Sprite;
        public Vector2 MaskOffset;
    }
}
