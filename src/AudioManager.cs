/*
 * Creates one AudioSource on this object for each serialized Sound during Awake, then lets other
 * scripts play, pause or fetch those sources by name. Each lookup scans the array in order and
 * stops at the first matching name, so these methods rely on Awake having run first.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    [SerializeField] Sound[] sounds;

    private void Awake()
    {
        foreach(Sound sound in sounds)
        {
            // The entry keeps this reference, and every later lookup by name reaches the sound
            // through it.
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.volume = sound.volume;
            sound.source.loop = sound.loop;
            sound.source.outputAudioMixerGroup = sound.output;
            sound.source.playOnAwake = sound.playOnAwake;
        }
    }

    public void Play(string name)
    {
        foreach (Sound sound in sounds)
        {
            if (sound.name.Equals(name))
            {
                sound.source.Play();
                return;
            }
        }
        Debug.LogWarning("Sound: " + name + " not found!");
    }

    public void Pause(string name)
    {
        foreach (Sound sound in sounds)
        {
            if (sound.name.Equals(name))
            {
                Debug.Log(sound.name);
                sound.source.Pause();
                return;
            }
        }
        Debug.LogWarning("Sound: " + name + " not found!");
    }

    public AudioSource GetAudioSource(string name)
    {
        foreach(Sound sound in sounds)
        {
            if(sound.name == name)
            {
                return sound.source;
            }
        }

        // Returns null when no entry matches, unlike Play and Pause, which log a warning instead.
        return null;
    }

}
