/*
 * Stand-in for UnityEngine.BoxCollider2D: a rectangle of `size` around `offset` in its transform's
 * local space.
 */
using System;

namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(point);
            return enabled && Math.Abs(local.x - offset.x) <= size.x / 2 && Math.Abs(local.y - offset.y) <= size.y / 2;
        }
    }
}
