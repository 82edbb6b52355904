/*
 * Stores a color as 0–255 channel values and converts it to Unity's 0–1 Color. For example, (255,
 * 128, 0) becomes (1, about 0.502, 0, 1), with alpha defaulting to 255, which is fully opaque.
 */
using System;
using UnityEngine;

[Serializable]
public struct Color255
{
    public float r;
    public float g;
    public float b;
    public float a;

    public Color255(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        a = 255.0f;
    }

    public Color255(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public Color ToColor()
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }
}
