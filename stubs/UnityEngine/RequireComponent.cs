/* Stand-in for UnityEngine.RequireComponent: names the components a script expects beside it. */
namespace UnityEngine
{
    public sealed class RequireComponent : System.Attribute
    {
        public System.Type m_Type0;
        public System.Type m_Type1;

        public RequireComponent(System.Type requiredComponent, System.Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }
}
