/*
 * Stand-in for UnityEngine.Texture: a width x height grid of colours, row 0 at the bottom as in the
 * engine. `m_pixels` (stand-in only) is the grid itself, made on first use.
 */
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_width;
        protected int m_height;
        public Color[] m_pixels;

        public int width
        {
            get { return m_width; }
        }

        public int height
        {
            get { return m_height; }
        }

        internal Color[] Pixels()
        {
            if (m_pixels == null || m_pixels.Length != m_width * m_height)
            {
                m_pixels = new Color[m_width * m_height];
            }
            return m_pixels;
        }
    }
}
