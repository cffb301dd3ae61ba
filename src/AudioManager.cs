using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
}

/// <summary>
/// Plays the game's sounds by name. The first one made is kept across scenes; a later one
/// destroys itself, unless the kept one was destroyed first.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager _instance;

    public Sound[] sounds;
    public AudioSource musicSource;
    public AudioClip bgScore;

    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = s.clip;
            source.playOnAwake = false;
            sources[s.name] = source;
        }
    }

    public void PlaySound(string name)
    {
        sources[name].Play();
    }

    public void StopSound(string name)
    {
        sources[name].Stop();
    }
}
