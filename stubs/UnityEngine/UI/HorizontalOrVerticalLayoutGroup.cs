/*
 * Stand-in for UnityEngine.UI.HorizontalOrVerticalLayoutGroup: keeps the spacing between children.
 */
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }
}
