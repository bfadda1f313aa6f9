/*
 * A screw or standoff of a part. Installing starts it loose and uninstalling starts it tight;
 * Tighten turns it by the amount given (one unit is a full screw-in) and says when it is done.
 */
using System;
using UnityEngine;

public class Screw : MonoBehaviour
{
    const float s_degreesPerUnit = 1080f;

    public bool m_isStandOff;
    float m_tightness = 1f;

    public void StartInstall()
    {
        m_tightness = 0f;
    }

    public void StartUninstall()
    {
        m_tightness = 1f;
    }

    public bool Tighten(float amount)
    {
        float tightness = Math.Min(1f, Math.Max(0f, m_tightness + amount));
        transform.Rotate(Vector3.up, (tightness - m_tightness) * s_degreesPerUnit);
        m_tightness = tightness;
        return amount > 0 ? m_tightness >= 1f : amount < 0 && m_tightness <= 0f;
    }

    public void SetOutline(int color)
    {
        var outline = GetComponent<cakeslice.CustomOutline>();
        if (!outline)
        {
            outline = gameObject.AddComponent<cakeslice.CustomOutline>();
        }
        outline.enabled = color != cakeslice.CustomOutline.OFF;
        outline.color = color;
    }
}
