/*
 * Stand-in for UnityEngine.RectTransformUtility: projects a screen point onto a rect's plane.
 */
namespace UnityEngine
{
    public sealed class RectTransformUtility
    {
        // The camera's ray through the point (or, with no camera, a ray straight into an overlay
        // canvas) meets the plane through the rect's position facing along its forward axis; false
        // when the ray runs parallel to it or away from it.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            Vector3 n = rect.forward;
            float facing = ray.direction.x * n.x + ray.direction.y * n.y + ray.direction.z * n.z;
            if (facing > -1e-6f && facing < 1e-6f)
            {
                return false;
            }
            Vector3 d = rect.position - ray.origin;
            float distance = (d.x * n.x + d.y * n.y + d.z * n.z) / facing;
            if (distance < 0)
            {
                return false;
            }
            worldPoint = ray.origin + ray.direction * distance;
            return true;
        }
    }
}
