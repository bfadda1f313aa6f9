/* Stand-in for UnityEngine.BoxCollider: a local box; its bounds enclose the box's world corners. */
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// Unity gives empty bounds for a disabled collider or an inactive object, but this stub
        /// ignores both.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f);
                    b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size, corner)));
                }
                return b;
            }
        }
    }
}
