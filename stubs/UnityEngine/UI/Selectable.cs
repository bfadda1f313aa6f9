/*
 * Stand-in for UnityEngine.UI.Selectable: a UI control that can be made non-interactable and
 * selected through the current EventSystem.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public virtual void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }
}
