/*
 * Inspector-editable settings for one named sound, which AudioManager copies onto the AudioSource
 * it stores in source.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;

    [Range(0f,1f)]
    public float volume;
    [HideInInspector]
    public AudioSource source;

    public AudioMixerGroup output;

    public bool loop;

    public bool playOnAwake;
}
