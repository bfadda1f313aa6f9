/*
 * The cupboard's storage panel: lists the PC cases stored in the workshop's cupboard.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StorageUI : MonoBehaviour
{
    public Text m_list;

    public void Populate()
    {
        List<string> names = new List<string>();
        foreach (Case stored in WorkshopController.Get().m_storedCases)
            names.Add(stored.name);
        m_list.text = string.Join("\n", names);
    }
}
