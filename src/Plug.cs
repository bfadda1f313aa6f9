/*
 * Drives the outline highlight of a plug and its attached cable. Start gives every mesh renderer
 * under the plug a disabled CustomOutline. Selection, highlighting and unplugging all go through
 * SetOutline, which does nothing until a cable is attached and Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plug : MonoBehaviour, ISelectable
{
    public Transform[] m_pins;
    public Transform m_cablePoint;
    public int m_pinsInFirstRow;

    [HideInInspector]
    public GameObject m_cable;

    private cakeslice.CustomOutline[] m_outline;
    private bool m_outlineEnabled;
    private int m_outlineColor;
    private bool m_highlighted;

    void Start()
    {
        var outlines = new List<cakeslice.CustomOutline>();

        foreach (var render in gameObject.GetComponentsInChildren<MeshRenderer>())
        {
            var outline = render.GetComponent<cakeslice.CustomOutline>();
            if (!outline)
            {
                outline = render.gameObject.AddComponent<cakeslice.CustomOutline>();
            }
            outline.enabled = false;
            outlines.Add(outline);
        }

        m_outline = outlines.ToArray();
    }

    /// <summary>
    /// The colour is REMOVABLE only while selected; a plug outlined only through highlighting gets
    /// NOT_REMOVABLE.
    /// </summary>
    public void SetSelected(bool selected, bool showBlockingState)
    {
        // Display outline if the port is hovered or part of a single selected pin group.
        SetOutline(selected || m_highlighted, !selected ? cakeslice.CustomOutline.NOT_REMOVABLE : cakeslice.CustomOutline.REMOVABLE);
    }

    public void SetHighlighted(bool highlighted)
    {
        m_highlighted = highlighted;
        // Re-evaluates as unselected, so afterwards the outline reflects the highlight alone.
        SetSelected(false, true);
    }

    public void Unplug()
    {
        // Clears the outline while m_cable is still set, since SetOutline ignores calls without a
        // cable; m_cable must not be null here.
        SetOutline(false, cakeslice.CustomOutline.REMOVABLE);
        CableInstance cable = m_cable.GetComponent<CableInstance>();
        cable.Uninstall();
        m_cable = null;
    }

    public void SetOutline(bool state, int color)
    {
        if (m_cable == null || m_outline == null)
        {
            return;
        }

        // Cached state skips repeat calls, so a first call with state false and colour 0 does
        // nothing.
        if (m_outlineEnabled == state && m_outlineColor == color)
        {
            // Leave early to reduce overhead.
            return;
        }

        m_outlineEnabled = state;
        m_outlineColor = color;

        // Set outlines on cable and this object.
        SetOutline(m_cable, state, color);

        foreach (var o in m_outline)
        {
            o.enabled = state;
            o.color = color;
        }
    }

    /// <summary>
    /// Only the cable's root object is outlined, gaining a CustomOutline if it lacks one.
    /// </summary>
    private void SetOutline(GameObject go, bool state, int color)
    {
        if (go == null)
        {
            return;
        }

        cakeslice.CustomOutline o = go.GetComponent<cakeslice.CustomOutline>();
        if (o == null)
        {
            o = go.AddComponent<cakeslice.CustomOutline>();
        }

        if (o)
        {
            o.enabled = state;
            o.color = color;
        }
    }
}
