/*
 * The radiator of a liquid cooler. Installed as one member of a combo, it connects to the pump that
 * another member of the same combo carries.
 */
using UnityEngine;

public class Radiator : MonoBehaviour
{
    public Pump m_pump;

    public void FindPumpInComboAndConnect(bool warnIfMissing)
    {
        for (var c = GetComponent<ComponentPC>().FirstComponentInCombo; c != null; c = c.NextComponentInCombo)
        {
            m_pump = c.GetComponentInChildren<Pump>();
            if (m_pump)
            {
                return;
            }
        }
        if (warnIfMissing)
        {
            Debug.LogWarning("No pump in the combo of " + name);
        }
    }
}
