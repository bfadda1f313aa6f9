/*
 * Stand-in for UnityEngine.UI.LayoutGroup: the base of the layout groups; lays nothing out.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
