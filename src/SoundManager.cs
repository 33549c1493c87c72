/*
 * Audio singleton: the first instance sets SoundManager.instance, and later ones destroy their
 * GameObject. Effects play as one-shots on a shared source with a random pitch. Both music loops
 * start together once GameManager reports the main room, and the intro methods choose which one is
 * heard by muting the other.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{

    public static SoundManager instance;

    [Header("Audio Sources")]
    public AudioSource sfxSource;
    public AudioSource lightMusicSource;
    public AudioSource darkMusicSource;

    [Header("Sfx variations")]
    public float LowPitchRange = .95f;
    public float HighPitchRange = 1.05f;

    [Header("Sound effects")]
    public List<AudioClip> footstepsBigRoom;
    public List<AudioClip> footsteps;
    public AudioClip lights;

    [Header("Music")]
    public AudioClip loopLight;
    public AudioClip loopDark;

    private void Awake() {
        if(instance == null) {
            instance = this;
        }
        else {
            Destroy(gameObject);
        }
    }

    public void Update() {
        // Restarts both loops in the same frame whenever the light source is not playing. This
        // keeps them aligned, so muting swaps mood without a jump.
        if (GameManager.instance.inMainRoom && !lightMusicSource.isPlaying) {
            PlayMusic(loopLight, lightMusicSource);
            PlayMusic(loopDark, darkMusicSource);
        }
    }

    public void PlaySFX(AudioClip clip) {
        float randomPitch = UnityEngine.Random.Range(LowPitchRange, HighPitchRange);
        sfxSource.pitch = randomPitch;
        sfxSource.PlayOneShot(clip);
    }

    public void PlayRandomSFX(List<AudioClip> clips) {
        // The integer Range excludes its maximum, so indices run from 0 to Count-1. An empty list
        // makes the indexing below throw.
        var randomIndex = UnityEngine.Random.Range(0, clips.Count);

        PlaySFX(clips[randomIndex]);
    }

    public void PlayMusic(AudioClip clip, AudioSource source) {
        Debug.Log("play " + clip.name);
        source.Stop();
        source.clip = clip;
        source.Play();
    }

    public void PlayIntroLight() {
        lightMusicSource.mute = false;
        darkMusicSource.mute = true;
    }

    public void PlayIntroDark() {
        darkMusicSource.mute = false;
        lightMusicSource.mute = true;
    }
}
