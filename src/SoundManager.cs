using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField] private List<AudioClip> _clips;
    [SerializeField] private AudioSource _musicSource;
    [SerializeField] private AudioSource _effectsSource;

    /// <summary>
    /// A looped sound plays as the music, replacing the previous music; any other plays once over it.
    /// </summary>
    public void PlaySound(string name, float volume = 1f, bool loop = false)
    {
        var tempClip = _clips.Find(item => item.name == name);
        if (tempClip == null)
        {
            Debug.LogWarning("No sound named " + name);
            return;
        }

        if (!loop)
        {
            _effectsSource.PlayOneShot(tempClip, volume);
            return;
        }

        _musicSource.clip = tempClip;
        _musicSource.volume = volume;
        _musicSource.loop = true;
        _musicSource.Play();
    }
}
