/*
 * A place in a case (or on a part) that holds one part: where the part sits (home), where it waits
 * before sliding in (uninstall position and rotation), an optional assembly that slides out with
 * it, and the component installed in it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slot : MonoBehaviour
{
    public enum SlotType
    {
        NORMAL,
        PCI,
        CASE_COOLER
    }

    public SlotType m_slotType;
    public GameObject m_assembly;
    public bool installFlipped;
    public bool leaveAttachedWhenRemoved;
    public List<Transform> psuCableWaypoints = new List<Transform>();
    // In the slot's own space: where a part starts before it slides home, and its start rotation.
    public Vector3 m_uninstallOffset = new Vector3(0, .2f, 0);
    public bool m_rotatingInstall;
    public Vector3 m_uninstallRotation;
    // In the parent's space: where the slot and its assembly slide out to.
    public Vector3 m_assemblyUninstallPos;
    ComponentPC m_component;

    public ComponentPC InstantiatePart(PartInstance part, bool placeholder)
    {
        if (m_component && m_component.m_isPlaceholder)
        {
            DestroyImmediate(m_component.gameObject);
        }
        var go = Instantiate(PartsDatabase.GetPrefab(part.GetPart()), transform);
        var container = go.GetComponent<PartInstanceContainer>();
        if (!container)
        {
            container = go.AddComponent<PartInstanceContainer>();
        }
        container.m_instance = part;
        m_component = go.GetComponent<ComponentPC>();
        m_component.m_isPlaceholder = placeholder;
        return m_component;
    }

    public ComponentPC GetComponent()
    {
        return m_component;
    }

    // Takes as this slot's component the part now placed directly in it, if any.
    public void RefreshComponent()
    {
        m_component = null;
        for (int i = 0; i < transform.childCount && !m_component; i++)
        {
            m_component = transform.GetChild(i).GetComponent<ComponentPC>();
        }
    }

    public Vector3 GetHomePos()
    {
        return transform.position;
    }

    public Vector3 GetUninstallPosition()
    {
        return transform.TransformPoint(m_uninstallOffset);
    }

    public Vector3 GetUninstallRotation()
    {
        return m_uninstallRotation;
    }

    public Vector3 GetAssemblyUninstallPosition()
    {
        return transform.parent.TransformPoint(m_assemblyUninstallPos);
    }

    public bool RotatingInstall()
    {
        return m_rotatingInstall;
    }

    // An empty object placed like go, under this slot, to hold things shown while go is hidden.
    public GameObject CreateDummyTransform(GameObject go)
    {
        var dummy = new GameObject(go.name + " dummy");
        dummy.transform.parent = transform;
        dummy.transform.position = go.transform.position;
        dummy.transform.rotation = go.transform.rotation;
        return dummy;
    }
}
