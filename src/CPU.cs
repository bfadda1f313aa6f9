/*
 * The processor on a motherboard. It keeps whether thermal paste is on it: applying a cooler needs
 * it, and removing a cooler takes it away.
 */
using UnityEngine;

public class CPU : MonoBehaviour
{
    public bool m_thermalPasteApplied;

    public void SetThermalPasteState(bool applied)
    {
        m_thermalPasteApplied = applied;
    }
}
