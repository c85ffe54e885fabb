using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the clips of the sounds list: sounds once, music looped. Settings.Sound mutes the sounds
/// and Settings.Music the music.
/// </summary>
public class GameSound : MonoBehaviour
{
    public List<SoundItem> sounds = new List<SoundItem>();

    private AudioSource music;
    private AudioSource sound;

    void Awake()
    {
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
        sound = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// After GameCore's Awake, which loads the user.
    /// </summary>
    void Start()
    {
        ISettins settings = GameCore.Instance.User.Settings;
        sound.mute = !settings.Sound;
        music.mute = !settings.Music;
        settings.eChangeStateSound += state => sound.mute = !state;
        settings.eChangeStateMusic += state => music.mute = !state;
    }

    public void PlaySound(SoundEnums type)
    {
        Play(sound, type);
    }

    public void PlayMusic(SoundEnums type)
    {
        Play(music, type);
    }

    public void StopMusic()
    {
        music.Stop();
    }

    public void StopSound()
    {
        sound.Stop();
    }

    private void Play(AudioSource source, SoundEnums type)
    {
        SoundItem item = sounds.Find(s => s.type == type);
        source.clip = item.clip;
        source.Play();
    }
}
