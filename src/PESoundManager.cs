/*
 * Keeps one sound player across scene loads: the first instance to wake survives, and later ones
 * destroy themselves. Play plays every clip with the given name unless sound is off.
 */
using UnityEngine;

public class PESoundManager : MonoBehaviour
{
    public static PESoundManager instance = null;
    public AudioClip[] clips;

    AudioSource _source;

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            _source = GetComponent<AudioSource>();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Play(string name, float volume = 1)
    {
        if (!PEGameSettings.instance.sound) return;
        foreach (var clip in clips)
        {
            if (clip.name == name) _source.PlayOneShot(clip, volume);
        }
    }
}
