/*
 * The delivery manifest panel: one line a part (its name), the new list replacing the old one
 * unless appended.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manifest : MonoBehaviour
{
    public Text m_list;

    public void Init(List<PartInstance> parts, bool append)
    {
        List<string> lines = new List<string>();
        if (append && !string.IsNullOrEmpty(m_list.text))
            lines.Add(m_list.text);
        foreach (PartInstance part in parts)
            lines.Add(part.GetPart().m_uiName);
        m_list.text = string.Join("\n", lines);
    }
}
