/*
 * The esports story's sound clips (EsportsStoryDLC.Audio), set in the scene.
 */
using System;
using UnityEngine;

namespace PCBS
{
    [Serializable]
    public class EsportsAudio
    {
        public AudioClip m_newLike;
    }
}
