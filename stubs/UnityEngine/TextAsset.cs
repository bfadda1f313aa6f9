/* Stand-in for UnityEngine.TextAsset: a text file loaded through Resources. */
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private string m_text;

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text { get { return m_text; } }
    }
}
