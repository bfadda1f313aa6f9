/*
 * Stand-in for UnityEngine.UI.Image: shows a sprite, possibly partly filled.
 */
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }
}
