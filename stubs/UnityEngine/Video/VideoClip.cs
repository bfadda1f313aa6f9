/*
 * Stand-in for UnityEngine.Video.VideoClip: a clip with a length in seconds and a frame rate, both
 * settable here (stand-in only) as the file would give them.
 */
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length { get; set; }
        public double frameRate { get; set; } = 30;
    }
}
