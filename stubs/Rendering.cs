// Stand-in for Unity's sprites, renderers, materials, audio, UI Image and TextMeshPro text, so that
// the game's scripts run outside the engine. Nothing is drawn: the host prints what is shown, and a
// clip that plays prints "♪ <clip name>".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>A blank placeholder of that name, one unit square.</summary>
        public Sprite(string name)
        {
            this.name = name;
        }

        public Bounds bounds => new Bounds { size = new Vector3(1f, 1f) };
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);

        public Bounds bounds => new Bounds { size = sprite ? Vector3.Scale(sprite.bounds.size, transform.lossyScale) : Vector3.zero };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.TryGetValue(name, out var tempValue) ? tempValue : 0f;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play() => Console.WriteLine("♪ " + clip.name + (loop ? " (loop)" : ""));
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => Console.WriteLine("♪ " + oneShot.name);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Material material;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
