/* Stand-in for UnityEngine.Bounds: an axis-aligned box by centre and size. */
using System;

namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds bounds)
        {
            Vector3 a = min, b = max, c = bounds.min, d = bounds.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }

        public void Encapsulate(Vector3 point)
        {
            Vector3 a = min, b = max;
            a = new Vector3(Math.Min(a.x, point.x), Math.Min(a.y, point.y), Math.Min(a.z, point.z));
            b = new Vector3(Math.Max(b.x, point.x), Math.Max(b.y, point.y), Math.Max(b.z, point.z));
            center = (a + b) * 0.5f;
            size = b - a;
        }

        // Slab test; distance is where the ray enters the box (negative when it starts inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 a = min - ray.origin, b = max - ray.origin, d = ray.direction;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Slab(a.x, b.x, d.x, ref near, ref far);
            Slab(a.y, b.y, d.y, ref near, ref far);
            Slab(a.z, b.z, d.z, ref near, ref far);
            distance = near;
            return far >= Math.Max(near, 0f);
        }

        // Narrows [near, far] to where the ray is between two planes (lo and hi relative to its origin).
        private static void Slab(float lo, float hi, float dir, ref float near, ref float far)
        {
            if (dir == 0f)
            {
                if (lo > 0f || hi < 0f)
                    far = float.NegativeInfinity;
                return;
            }
            near = Math.Max(near, Math.Min(lo / dir, hi / dir));
            far = Math.Min(far, Math.Max(lo / dir, hi / dir));
        }
    }
}
