/* Stand-in for UnityEngine.RaycastHit: what a ray hit, where and how far along. */
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }
}
