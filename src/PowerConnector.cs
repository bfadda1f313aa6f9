/*
 * One power connector of a PC part, by id. A START connector is where a cable begins. A stand-in
 * connector (remoteConnector set) emulates a loose fixed cable of its remote one: its toHide
 * renderers show only while neither it nor the remote connector has an end connector plugged in.
 */
using UnityEngine;

public class PowerConnector : MonoBehaviour
{
    public enum Type
    {
        START,
        END
    }

    public Type m_type;
    public string id;
    public bool hasEndConnector;
    public string m_overrideCableVisuals;
    public PowerConnector remoteConnector;
    public Renderer[] toHide;

    public void RefreshRenderables()
    {
        if (toHide == null)
        {
            return;
        }
        bool taken = hasEndConnector || (remoteConnector != null && remoteConnector.hasEndConnector);
        foreach (Renderer renderer in toHide)
        {
            if (renderer)
            {
                renderer.enabled = !taken;
            }
        }
    }
}
