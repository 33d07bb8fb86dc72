/*
 * Keeps the last woken AudioManager in instance; Play starts the first source whose clip has the
 * given name.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource[] sounds;

    private void Awake()
    {
        instance = this;
    }

    public void Play(string name)
    {
        Array.Find(sounds, s => s.clip.name == name).Play();
    }
}
