/*
 * A computer case being worked on: its slots, whether it runs, which installed parts collide
 * (worked out from their colliders' bounds) and the outlines that show them, and the cables that
 * the auto-connect upgrades plug in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Case : MonoBehaviour
{
    public List<Slot> gpuSlots = new List<Slot>();
    public bool m_isRunning;
    List<Slot> m_dynamicBlockers = new List<Slot>();

    Slot[] Slots => GetComponentsInChildren<Slot>();

    public bool IsRunning()
    {
        return m_isRunning;
    }

    public Motherboard GetMotherboard()
    {
        return GetComponentInChildren<Motherboard>();
    }

    // A changed part makes what was found colliding before out of date.
    public void OnChangePart(GameObject part)
    {
        ClearBlockingHighlight();
        ClearDynamicBlockers();
    }

    // Slots whose part's collider overlaps the collider of a part in another slot (a part and the
    // parts in its own slots do not count). The parts in the way are outlined as blocking.
    public List<Slot> GetComponentsColliding()
    {
        var colliding = new List<Slot>();
        foreach (var slot in Slots)
        {
            var col = ColliderOf(slot);
            foreach (var other in Slots)
            {
                var otherCol = ColliderOf(other);
                if (col && otherCol && other != slot && !col.transform.IsChildOf(otherCol.transform) && !otherCol.transform.IsChildOf(col.transform) && col.bounds.Intersects(otherCol.bounds))
                {
                    colliding.Add(slot);
                    if (!m_dynamicBlockers.Contains(other))
                    {
                        m_dynamicBlockers.Add(other);
                    }
                    other.GetComponent().SetOutline(true, cakeslice.CustomOutline.NOT_REMOVABLE, false);
                }
            }
        }
        return colliding;
    }

    public void ClearBlockingHighlight()
    {
        foreach (var slot in m_dynamicBlockers.Where(x => x.GetComponent()))
        {
            slot.GetComponent().SetOutline(false, cakeslice.CustomOutline.OFF, false);
        }
    }

    public void ClearDynamicBlockers()
    {
        m_dynamicBlockers.Clear();
    }

    // Plugs a cable of the given type into each connector of the set (only the free ones when
    // onlyFree) from a free connector of the case at the other end of a cable that the catalogue
    // describes.
    public void ConnectCables(object cableType, PowerConnector[] connectors, bool onlyFree)
    {
        var all = GetComponentsInChildren<PowerConnector>();
        foreach (var c in connectors.Where(x => !onlyFree || !x.hasEndConnector))
        {
            var other = all.FirstOrDefault(x => x.m_type != c.m_type && !x.hasEndConnector && !connectors.Contains(x) && Joins(x.m_type == PowerConnector.Type.START ? x : c, x.m_type == PowerConnector.Type.START ? c : x));
            if (other)
            {
                c.hasEndConnector = other.hasEndConnector = true;
                (c.m_type == PowerConnector.Type.START ? c : other).m_overrideCableVisuals = cableType as string;
                c.RefreshRenderables();
                other.RefreshRenderables();
            }
        }
    }

    static bool Joins(PowerConnector start, PowerConnector end)
    {
        return PartsDatabase.GetCableDescs().Any(d => d.m_startId == start.id && d.m_endId == end.id);
    }

    // The lights of a new case part and of the parts in it follow whether the case runs.
    public void RebuildLEDs(ComponentPC component)
    {
        foreach (var c in component.GetComponentsInChildren<ComponentPC>())
        {
            c.SetPowered(m_isRunning);
        }
    }

    // The slots that a case part brings take the parts already placed in them.
    public void RebuildSlots(ComponentPC component)
    {
        foreach (var slot in component.GetComponentsInChildren<Slot>())
        {
            slot.RefreshComponent();
        }
    }

    // A case part's own slots start with no blockers found.
    public void FixupBlockers(ComponentPC component)
    {
        m_dynamicBlockers.RemoveAll(x => x.transform.IsChildOf(component.transform));
    }

    public void UpdateGameStatus()
    {
        foreach (var slot in Slots)
        {
            slot.RefreshComponent();
        }
    }

    static Collider ColliderOf(Slot slot)
    {
        var c = slot.GetComponent();
        var col = c && c.gameObject.activeInHierarchy ? c.GetComponent<Collider>() : null;
        return col && col.enabled ? col : null;
    }
}
