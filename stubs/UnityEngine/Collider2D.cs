/*
 * Stand-in for UnityEngine.Collider2D: a 2D shape that can say whether it holds a point.
 */
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public abstract bool OverlapPoint(Vector2 point);
    }
}
