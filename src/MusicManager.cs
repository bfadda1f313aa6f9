/*
 * Plays the workshop's music: a list of tracks played one after another. A decoration can add its
 * own tune to the list (it starts at once) and take it out again; the couch turns the gameplay
 * music down while a movie plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public List<AudioClip> m_tracks = new List<AudioClip>();
    AudioSource m_source;
    int m_current = -1;

    public static MusicManager Get()
    {
        return SceneOnlySingleton<MusicManager>.Instance;
    }

    void Awake()
    {
        m_source = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        if (!m_source.isPlaying && m_tracks.Count > 0)
        {
            PlayTrack((m_current + 1) % m_tracks.Count);
        }
    }

    void PlayTrack(int index)
    {
        m_current = index;
        m_source.clip = m_tracks[index];
        m_source.Play();
    }

    public void SetGameplayVolume(float volume)
    {
        m_source.volume = volume;
    }

    public void AddTrack(AudioClip clip)
    {
        if (clip && !m_tracks.Contains(clip))
        {
            m_tracks.Add(clip);
            PlayTrack(m_tracks.Count - 1);
        }
    }

    public void RemoveTrack(AudioClip clip)
    {
        int index = m_tracks.IndexOf(clip);
        if (index < 0)
        {
            return;
        }
        m_tracks.RemoveAt(index);
        if (index <= m_current)
        {
            m_current--;
        }
        if (m_source.clip == clip)
        {
            // Update goes on with the track that followed the removed one.
            m_source.Stop();
            m_source.clip = null;
        }
    }
}
