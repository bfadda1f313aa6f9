/*
 * Stand-in for UnityEngine.UI.Text: holds its string; its preferred height is one font size a line.
 */
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;

        public virtual float preferredHeight
        {
            get { return string.IsNullOrEmpty(text) ? 0 : text.Split('\n').Length * fontSize; }
        }
    }
}
