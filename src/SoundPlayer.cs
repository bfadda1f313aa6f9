/*
 * Plays the game's sound effects. Every sound it plays or is told about (an external source such
 * as a video's audio) is kept by its transform, so it can later be faded out or let go by that
 * transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PCBS;

/// <summary>
/// Plays each clip on a new child object with its own AudioSource and records it in m_sounds under
/// that child's transform. Sources made elsewhere can be recorded under any transform through the
/// Track and Untrack methods. StopSoundWithFadeOut takes a sound out of m_sounds, fades its volume,
/// then stops it and destroys its object. Get goes through Singleton, so it makes a SoundPlayer if
/// the scene has none.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
    public AudioClip[] m_cupboardOpenSounds;
    public AudioClip[] m_caseRemoveMetalSounds;
    public AudioClip[] m_caseRemoveNonMetalSounds;
    public AudioClip[] m_caseAttachMetalSounds;
    public AudioClip[] m_caseAttachNonMetalSounds;
    public AudioClip m_FD_relaxModeMusic;

    public Dictionary<Transform, AudioSource> m_sounds = new Dictionary<Transform, AudioSource>();

    public static SoundPlayer Get()
    {
        return Singleton<SoundPlayer>.Instance;
    }

    public void PlaySoundAtSource(AudioClip[] sounds, Transform source)
    {
        if (sounds != null && sounds.Length > 0)
        {
            Play(sounds[Random.Range(0, sounds.Length)]).transform.position = source.position;
        }
    }

    public AudioSource Play2DSound(AudioClip clip)
    {
        // A null clip plays nothing and returns null.
        return clip ? Play(clip) : null;
    }

    AudioSource Play(AudioClip clip)
    {
        GameObject go = new GameObject(clip.name);
        go.transform.parent = transform;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.Play();
        // To fade this sound later, pass the returned source's transform to StopSoundWithFadeOut.
        m_sounds[go.transform] = source;
        return source;
    }

    public void StopSoundWithFadeOut(Transform source, float fadeTime)
    {
        AudioSource sound;
        if (m_sounds.TryGetValue(source, out sound))
        {
            // Removed before fading starts, so a second call for the same transform does nothing.
            m_sounds.Remove(source);
            StartCoroutine(FadeOut(sound, fadeTime));
        }
    }

    IEnumerator FadeOut(AudioSource sound, float fadeTime)
    {
        float start = sound.volume;
        // Volume falls linearly: with start 0.8 and fadeTime 2, it is 0.4 at t = 1. A fadeTime of
        // 0 skips the loop and stops the sound at once.
        for (float t = 0; t < fadeTime && sound; t += Time.deltaTime)
        {
            sound.volume = start * (1 - t / fadeTime);
            yield return null;
        }
        if (sound)
        {
            sound.Stop();
            Destroy(sound.gameObject);
        }
    }

    public void TrackExternalSound(AudioSource source, Transform t)
    {
        m_sounds[t] = source;
    }

    public void UntrackExternalSound(AudioSource source, Transform t)
    {
        // Only drops the entry while it still points to this source, so a different source tracked
        // later under the same transform stays tracked.
        if (m_sounds.ContainsKey(t) && m_sounds[t] == source)
        {
            m_sounds.Remove(t);
        }
    }
}
