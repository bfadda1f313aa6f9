/*
 * Stand-in for UnityEngine.UI.Image: shows a sprite.
 */
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
    }
}
