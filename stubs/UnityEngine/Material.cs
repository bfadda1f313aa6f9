/*
 * Stand-in for UnityEngine.Material: named textures and enabled keywords; shades nothing.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        private HashSet<string> m_keywords = new HashSet<string>();

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string name, Texture value)
        {
            m_textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            // Unset names give null here; Unity logs an error if the shader lacks it.
            Texture texture;
            m_textures.TryGetValue(name, out texture);
            return texture;
        }

        public void EnableKeyword(string keyword)
        {
            m_keywords.Add(keyword);
        }
    }
}
