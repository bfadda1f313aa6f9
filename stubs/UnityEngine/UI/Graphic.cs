/*
 * Stand-in for UnityEngine.UI.Graphic: a UI element with a colour; draws nothing.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = new Color(1, 1, 1, 1);
    }
}
