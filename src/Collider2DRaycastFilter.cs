/*
 * Restricts Unity UI raycast hits on this element to the shape of its `Collider2D`, not the whole
 * rectangle. The screen point is projected onto the rect's plane in world space and then tested
 * against the collider. A point that cannot be projected counts as a miss.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform), typeof(Collider2D))]
public class Collider2DRaycastFilter : MonoBehaviour, ICanvasRaycastFilter
{
    private Collider2D m_collider;
    private RectTransform m_rectTransform;

    private void Awake()
    {
        m_collider = GetComponent<Collider2D>();
        m_rectTransform = GetComponent<RectTransform>();
    }

    public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
    {
        Vector3 worldPoint = new Vector3();
        bool ret = RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rectTransform, screenPos, eventCamera, out worldPoint);
        if (ret)
        {
            ret = m_collider.OverlapPoint(worldPoint);
        }
        return ret;
    }
}
