/*
 * Stand-in for UnityEngine.TextureFormat: the pixel formats the scripts name (pixels are kept as
 * Color whatever the format).
 */
namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5,
        RGBA32 = 4
    }
}
