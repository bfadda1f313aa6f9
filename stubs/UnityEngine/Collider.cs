/* Stand-in for UnityEngine.Collider: a shape that Physics.Raycast hits, by its world bounds. */
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
