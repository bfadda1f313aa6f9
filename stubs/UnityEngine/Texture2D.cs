/*
 * Stand-in for UnityEngine.Texture2D: pixels kept on the CPU side; image files are decoded by the
 * StbImageSharp package.
 */
using System;
using StbImageSharp;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width;
            m_height = height;
            Pixels();
        }

        public Color[] GetPixels()
        {
            return (Color[])Pixels().Clone();
        }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, Pixels(), m_pixels.Length);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < m_width && y >= 0 && y < m_height)
            {
                Pixels()[y * m_width + x] = color;
            }
        }

        // Copies the source rect of RenderTexture.active to (destX, destY) of this texture.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            Color[] src = from.Pixels();
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x;
                    int sy = (int)source.y + y;
                    if (sx < from.width && sy < from.height)
                    {
                        SetPixel(destX + x, destY + y, src[sy * from.width + sx]);
                    }
                }
            }
        }

        // The pixels live on the CPU side only, so there is nothing to upload.
        public void Apply()
        {
        }

        // Takes the size and pixels of a PNG or JPG file's bytes; false if they are no image.
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            m_width = image.Width;
            m_height = image.Height;
            Color[] pixels = Pixels();
            for (int y = 0; y < m_height; y++)
            {
                for (int x = 0; x < m_width; x++)
                {
                    int i = ((m_height - 1 - y) * m_width + x) * 4;
                    byte[] d = image.Data;
                    pixels[y * m_width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
                }
            }
            return true;
        }
    }
}
