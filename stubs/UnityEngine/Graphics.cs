/*
 * Stand-in for UnityEngine.Graphics: copies pixels between textures.
 */
using System;

namespace UnityEngine
{
    public static class Graphics
    {
        // Scales the source's pixels to the destination's size (nearest pixel).
        public static bool ConvertTexture(Texture src, Texture dst)
        {
            if (src == null || dst == null)
            {
                return false;
            }
            Color[] from = src.Pixels();
            Color[] to = dst.Pixels();
            for (int y = 0; y < dst.height; y++)
            {
                for (int x = 0; x < dst.width; x++)
                {
                    to[y * dst.width + x] = from[(y * src.height / dst.height) * src.width + x * src.width / dst.width];
                }
            }
            return true;
        }

        public static void CopyTexture(Texture src, int srcElement, int srcMip, Texture dst, int dstElement, int dstMip)
        {
            // Element and mip are ignored here; Unity copies just that slice and mip level.
            Array.Copy(src.Pixels(), dst.Pixels(), Math.Min(src.Pixels().Length, dst.Pixels().Length));
        }
    }
}
