/*
 * Stand-in for UnityEngine.AudioClip: a named sound with no samples.
 */
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
