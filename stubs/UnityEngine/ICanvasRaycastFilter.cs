/*
 * Stand-in for UnityEngine.ICanvasRaycastFilter: lets a UI element refuse a raycast hit.
 */
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
