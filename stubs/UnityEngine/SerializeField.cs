/* Stand-in for UnityEngine.SerializeField: an editor attribute on a field. */
namespace UnityEngine
{
    public sealed class SerializeField : System.Attribute
    {
    }
}
