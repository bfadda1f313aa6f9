/*
 * Stand-in for UnityEngine.RenderTexture: nothing renders into it; it keeps the pixels that are
 * copied into it. `active` is the texture ReadPixels reads from.
 */
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            m_width = width;
            m_height = height;
        }

        public bool Create()
        {
            return Pixels() != null;
        }

        // Frees the pixels; Create or the next copy into it makes them again.
        public void Release()
        {
            m_pixels = null;
        }
    }
}
