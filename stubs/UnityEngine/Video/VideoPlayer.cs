/*
 * Stand-in for UnityEngine.Video.VideoPlayer: draws no picture, but its clock runs as the engine's.
 * While playing, each frame `time` grows by Time.deltaTime x playbackSpeed until the clip's length,
 * where it stops.
 */
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        private List<AudioSource> m_audioSources = new List<AudioSource>();

        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }
        public float playbackSpeed { get; set; } = 1;
        public double time { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }

        public long frame
        {
            get { return clip == null ? 0 : (long)(time * clip.frameRate); }
            set { time = clip == null ? 0 : value / clip.frameRate; }
        }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source)
        {
            while (m_audioSources.Count <= trackIndex)
            {
                m_audioSources.Add(null);
            }
            m_audioSources[trackIndex] = source;
        }

        public AudioSource GetTargetAudioSource(ushort trackIndex)
        {
            return trackIndex < m_audioSources.Count ? m_audioSources[trackIndex] : null;
        }

        /// <summary>
        /// Unlike Unity, where Prepare and Play work asynchronously and report readiness later,
        /// this stub sets isPrepared (and Play sets isPlaying) at once whenever a clip is set.
        /// </summary>
        public void Prepare()
        {
            isPrepared = clip != null;
        }

        public void Play()
        {
            isPrepared = isPlaying = clip != null;
        }

        private void Update()
        {
            if (!isPlaying)
            {
                return;
            }
            time += Time.deltaTime * playbackSpeed;
            if (time >= clip.length)
            {
                time = clip.length;
                isPlaying = false;
            }
        }
    }
}
