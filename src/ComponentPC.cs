/*
 * An installed part inside a case: its screws, its outline, its power state and its place in a
 * combo (parts installed one after another as one product, such as a radiator and its pump).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ComponentPC : MonoBehaviour
{
    public bool m_isMadeOfMetal;
    public bool m_isPlaceholder;
    public string m_uiName;
    public string m_nextPartIdInCombo;
    public bool m_powered;
    MeshRenderer[] m_renderables;

    public string UIName => m_uiName;
    public string NextPartIdInCombo => m_nextPartIdInCombo;
    public ComponentPC NextComponentInCombo { get; set; }
    public ComponentPC PreviousComponentInCombo { get; set; }
    public bool IsInCombo => PreviousComponentInCombo != null || NextComponentInCombo != null || !string.IsNullOrEmpty(NextPartIdInCombo);

    public ComponentPC FirstComponentInCombo
    {
        get
        {
            var c = this;
            while (c.PreviousComponentInCombo != null)
            {
                c = c.PreviousComponentInCombo;
            }
            return c;
        }
    }

    public PartInstance GetPartInstance()
    {
        return GetComponent<PartInstanceContainer>().GetInstance();
    }

    // A part's own screws: those under it that do not belong to a part in one of its slots.
    public IEnumerable<Screw> GetScrews()
    {
        return gameObject.GetComponentsInChildren<Screw>(true).Where(x => Owner(x.transform) == this);
    }

    // The bridge spanning the graphics cards of this card's motherboard (or case).
    public MGPUBridge FindBridge()
    {
        var mb = GetComponentInParent<Motherboard>();
        foreach (var slot in mb ? mb.gpuSlots : GetComponentInParent<Case>().gpuSlots)
        {
            var bridge = slot.GetComponent() ? slot.GetComponent().GetComponentInChildren<MGPUBridge>() : null;
            if (bridge)
            {
                return bridge;
            }
        }
        return null;
    }

    public void SetPowered(bool powered)
    {
        m_powered = powered;
    }

    // includeSubParts also outlines the parts installed in this part's slots.
    public void SetOutline(bool state, int color, bool includeSubParts)
    {
        if (m_renderables == null)
        {
            RefreshRenderables();
        }
        foreach (var r in m_renderables)
        {
            if (r && (includeSubParts || Owner(r.transform) == this))
            {
                var outline = r.GetComponent<cakeslice.CustomOutline>();
                if (!outline)
                {
                    outline = r.gameObject.AddComponent<cakeslice.CustomOutline>();
                }
                outline.enabled = state;
                outline.color = color;
            }
        }
    }

    public void RefreshRenderables()
    {
        m_renderables = gameObject.GetComponentsInChildren<MeshRenderer>(true);
    }

    static ComponentPC Owner(Transform t)
    {
        while (t && !t.GetComponent<ComponentPC>())
        {
            t = t.parent;
        }
        return t ? t.GetComponent<ComponentPC>() : null;
    }
}
