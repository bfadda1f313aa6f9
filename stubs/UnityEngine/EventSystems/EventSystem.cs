/*
 * Stand-in for UnityEngine.EventSystems.EventSystem: knows the selected UI object. The first one
 * enabled becomes `current`.
 */
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        private void OnEnable()
        {
            if (current == null)
            {
                current = this;
            }
        }

        private void OnDisable()
        {
            // Unlike Unity, no other enabled EventSystem takes over as current here.
            if (current == this)
            {
                current = null;
            }
        }
    }
}
