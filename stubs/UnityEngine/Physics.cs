/*
 * Stand-in for UnityEngine.Physics: Raycast tests the world bounds of enabled colliders in the
 * scene and gives the nearest hit (not one the ray starts inside); there is no simulation.
 */
namespace UnityEngine
{
    public static class Physics
    {
        public static bool autoSimulation { get; set; } = true;

        public static void Simulate(float step)
        {
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (Object o in Object.s_live)
                if (o is Collider c && c.enabled && c.InScene() && c.bounds.IntersectRay(ray, out float d) && d >= 0f && d <= maxDistance
                    && (!found || d < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                    found = true;
                }
            return found;
        }
    }
}
