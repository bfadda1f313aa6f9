/*
 * Stand-in for UnityEngine.UI.ScrollRect: a view onto its content.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
    }
}
