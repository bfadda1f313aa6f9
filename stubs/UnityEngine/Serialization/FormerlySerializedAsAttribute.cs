/* Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute: a field's former name. */
namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        private string m_oldName;

        public FormerlySerializedAsAttribute(string oldName)
        {
            m_oldName = oldName;
        }
    }
}
