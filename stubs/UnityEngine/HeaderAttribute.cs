/* Stand-in for UnityEngine.HeaderAttribute: an inspector heading above a field. */
namespace UnityEngine
{
    public class HeaderAttribute : System.Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
