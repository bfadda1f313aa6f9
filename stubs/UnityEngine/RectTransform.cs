/*
 * Stand-in for UnityEngine.RectTransform: a UI transform. Plainly, the anchored position is the
 * local position's x and y (anchors at the parent's pivot) and the rect is sizeDelta around pivot.
 */
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        internal override void CopyTo(Transform other)
        {
            base.CopyTo(other);
            if (other is RectTransform rt)
            {
                rt.sizeDelta = sizeDelta;
                rt.pivot = pivot;
            }
        }
    }
}
