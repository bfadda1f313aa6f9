/*
 * Puts graphics (input icons) into a text: the text gets the content with each [i] placeholder
 * replaced by a gap (or kept), and the graphics go, in placeholder order, under one new root
 * beneath the text, which is returned so the caller can remove them all at once.
 */
using UnityEngine;
using UnityEngine.UI;

public static class TextGraphicInsert
{
    const string s_gap = "    ";

    public static GameObject Set(Text text, string content, bool keepPlaceholders, GameObject[] graphics)
    {
        GameObject root = new GameObject("GraphicInsert");
        root.transform.SetParent(text.transform, false);
        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].transform.SetParent(root.transform, false);
            if (!keepPlaceholders)
                content = content.Replace("[" + i + "]", s_gap);
        }
        text.text = content;
        return root;
    }
}
