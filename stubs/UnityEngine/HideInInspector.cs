/* Stand-in for UnityEngine.HideInInspector: an editor attribute on a field. */
namespace UnityEngine
{
    public sealed class HideInInspector : System.Attribute
    {
    }
}
