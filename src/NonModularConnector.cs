/*
 * Emulates the fixed cables of a non-modular power supply. On Awake it adds a START PowerConnector
 * for every fixed id that the surrounding ComponentPC lacks. Each CreateCables pass clears the
 * wire holder, then places one plug per connector. The plug goes near the slot's cable waypoints,
 * in front of the parent or inside the parent's box collider, retrying random spots until it
 * overlaps no plug placed earlier in that pass. Each plug gets a fake START connector linked to
 * the real one, plus a cable mesh from this object to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class NonModularConnector : MonoBehaviour, IInstallingState
{
    private static string[] s_connectorIds = { "115", "116", "117", "118", "119", "120", "121", "122", "123", "124", "125" };

    /// <summary>
    /// Loaded once and shared by all instances; CreateCableAssembly relies on CreateStartConnector
    /// having loaded it.
    /// </summary>
    private static GameObject s_plugPrefab;

    public string m_cableVisuals;
    private bool m_installing;
    private Transform m_wires;
    private Slot m_slot;

    private Dictionary<string, PowerConnector> m_startConnector = new Dictionary<string, PowerConnector>();
    /// <summary>
    /// Colliders of plugs placed in the current pass, so new plugs only avoid each other.
    /// </summary>
    private List<BoxCollider> m_colliders = new List<BoxCollider>();

    /// <summary>
    /// Appends each fixed id unless it is already present, so repeated calls add no duplicates.
    /// </summary>
    public static void PopulateIds(List<string> powerConnectorIds)
    {
        foreach (string id in s_connectorIds)
        {
            if (!powerConnectorIds.Contains(id))
            {
                powerConnectorIds.Add(id);
            }
        }
    }

    void Awake()
    {
        if (string.IsNullOrEmpty(m_cableVisuals))
        {
            m_cableVisuals = PartsDatabase.GetDefaultCables().m_id;
        }

        // pc is used unchecked, so this object must sit under a ComponentPC.
        ComponentPC pc = GetComponentInParent<ComponentPC>();
        m_slot = GetComponentInParent<Slot>();

        // Find which connectors are missing and replace them.
        List<string> ids = new List<string>(s_connectorIds);
        foreach (PowerConnector connector in pc.GetComponentsInChildren<PowerConnector>())
        {
            ids.Remove(connector.id);
        }
        foreach (string id in ids)
        {
            CreateStartConnector(id);
        }

        // This connector must be able to emulate the cabled lumps that it is occupying space where.
        m_wires = new GameObject().transform;
        m_wires.parent = transform;
        m_wires.localPosition = Vector3.zero;
        m_wires.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// The flag changes where plugs are placed, so every cable is rebuilt.
    /// </summary>
    public void SetInstalling(bool installing)
    {
        m_installing = installing;
        CreateCables();
    }

    public void CreateCables()
    {
        // DestroyImmediate drops childCount at once; a deferred Destroy would leave the count
        // unchanged and the loop would never end.
        while (m_wires.transform.childCount > 0)
        {
            DestroyImmediate(m_wires.GetChild(m_wires.childCount - 1).gameObject);
        }

        m_colliders.Clear();
        foreach (string id in m_startConnector.Keys)
        {
            CreateCableAssembly(id);
        }

        GetComponentInParent<ComponentPC>().RefreshRenderables();
    }

    private void CreateStartConnector(string id)
    {
        if (!s_plugPrefab)
        {
            s_plugPrefab = Resources.Load<GameObject>("CodeReferenced/PowerConnector");
        }

        GameObject go = Instantiate(s_plugPrefab);
        go.name = id;
        go.transform.position = transform.position;
        go.transform.rotation = transform.rotation;
        go.transform.parent = transform;

        PowerConnector connector = go.GetComponent<PowerConnector>();
        connector.m_type = PowerConnector.Type.START;
        connector.id = id;
        connector.hasEndConnector = false;
        connector.m_overrideCableVisuals = m_cableVisuals;
        m_startConnector[id] = connector;
    }

    private void CreateCableAssembly(string id)
    {
        PowerConnector startConnector = m_startConnector[id];
        // An empty end id picks a description by start id alone; its end plug is what gets placed.
        CableDesc desc = PartsDatabase.ChooseCableDesc(id, string.Empty);

        // Create the 'physical' cable.
        GameObject plug = Instantiate(s_plugPrefab); // A hack so that a connector we actually see is the same as a connector we use to block space.
        // The prefab root keeps the PowerConnector. The nested end plug, at unit local scale,
        // inherits the 0.2 scale and supplies the collider for the overlap test.
        Plug cabled = Instantiate(desc.m_end);
        plug.transform.localScale = Vector3.one * 0.2f; // We want to hide the debug rendering governed by PowerConnector at the same time about here.
        cabled.transform.parent = plug.transform;
        cabled.transform.localPosition = Vector3.zero;
        cabled.transform.localRotation = Quaternion.identity;
        cabled.transform.localScale = Vector3.one;
        BoxCollider cabledCollider = cabled.GetComponent<BoxCollider>();

        // We want to pick a spot not near the cable ports we actually want to use.
        // Colliders are cuboid, but made of 4 Point2Points so that we have octagonal collision.
        // I don't want any cables entering collision because they arbitrarily block things.
        Transform target = transform.parent; // @redux
        // Runs at most 100 times. If no spot is clear, the last position is kept and its collider
        // is still added.
        for (int attempts = 100; attempts-- > 0;)
        {
            if (m_installing)
            {
                // Rotation comes first because the offset uses the new forward axis. The plug
                // lands 0.26 to 0.28 in front of the parent plus 0.02 to 0.04 along its own
                // forward, tilted up to 4° and turned up to 18°.
                plug.transform.eulerAngles = transform.eulerAngles + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-90.0f, 90.0f), 0) * 0.2f;
                plug.transform.position = target.position + target.forward.normalized * Random.Range(1.3f, 1.4f) * 0.2f + plug.transform.forward.normalized * Random.Range(0.1f, 0.2f) * 0.2f;
            }
            else if (m_slot != null && m_slot.psuCableWaypoints != null && m_slot.psuCableWaypoints.Count > 0)
            {
                Transform last = m_slot.psuCableWaypoints[m_slot.psuCableWaypoints.Count - 1];
                // Spread around the last slot waypoint: up to 0.03 sideways and 0.01 vertically,
                // turned up to 30°.
                plug.transform.position = last.position + last.right.normalized * Random.Range(-0.15f, 0.15f) * 0.2f + last.up.normalized * Random.Range(-0.05f, 0.05f) * 0.2f;
                plug.transform.eulerAngles = last.eulerAngles + new Vector3(0, Random.Range(-30f, 30f), 0);
            }
            else
            {
                // When the parent's forward points up by less than 0.5, the plug goes in front of
                // it; otherwise it goes inside its collider box.
                if (target.transform.forward.y < 0.5f)
                {
                    // The top-down motherboard case connectors are hard to model, because they're flush with the surface for some reason and don't make good waypoints.
                    const float device_power_cable_length_1 = 0.55f;
                    const float device_power_cable_length_2 = 0.85f;
                    const float device_power_cable_length_lateral_spread = 0.25f;
                    const float device_power_cable_length_depth_spread = -0.2f;
                    // After the 0.2 scale this is 0.11 to 0.17 forward, 0.04 down and up to 0.05
                    // either side.
                    plug.transform.position = target.position + target.forward.normalized * Random.Range(device_power_cable_length_1, device_power_cable_length_2) * 0.2f + new Vector3(0, device_power_cable_length_depth_spread, 0) * 0.2f + target.right.normalized * Random.Range(-device_power_cable_length_lateral_spread, device_power_cable_length_lateral_spread) * 0.2f;
                }
                else
                {
                    // _This potentially easily breaks is the model is changed._ Modelled here: https://en.wikipedia.org/wiki/ATX#/media/File:ATX-hole-depth.svg
                    // Obviously, we stay within the connector bounds too.
                    BoxCollider connectorBounds = target.GetComponent<BoxCollider>();
                    // In the parent's local space, x and y stay in the middle two thirds of the
                    // box and z lies on its positive face.
                    plug.transform.position = target.TransformPoint(connectorBounds.center + new Vector3(connectorBounds.size.x * Random.Range(-0.33f, 0.33f), connectorBounds.size.y * Random.Range(-0.33f, 0.33f), connectorBounds.size.z * 0.5f)); // Lots cut off the side of the centre piece there.
                    plug.transform.position = plug.transform.position + new Vector3(0, 0.01f, 0); // The Sound Blaster almost immediately intersects somehow.
                }

                // Rotate turns about the plug's own up axis and adds to its current rotation.
                plug.transform.Rotate(Vector3.up, Random.Range(-90.0f, 90.0f));
            }

            // Check space around the modelled collider to decide space is clear.
            bool found = true;
            foreach (BoxCollider other in m_colliders)
            {
                // Bounds are axis-aligned boxes, so the test is coarser than the colliders
                // themselves.
                if (other.bounds.Intersects(cabledCollider.bounds))
                {
                    found = false;
                    break;
                }
            }

            if (found)
            {
                break;
            }
        }

        m_colliders.Add(cabledCollider);
        plug.transform.parent = m_wires;

        // Create a hidden "virtual" cabled plug that allows the reallocation of the cable at another point (that we)
        // otherwise block the placement of a cable to.
        {
            // @hack Can't just clone a component with op new apparently.
            PowerConnector plugConnector = plug.GetComponent<PowerConnector>();
            // The plug's connector gets the id plus "_FAKE", and remoteConnector points back at
            // the real start connector.
            plugConnector.m_type = PowerConnector.Type.START;
            plugConnector.id = id + "_FAKE";
            plugConnector.hasEndConnector = false;
            plugConnector.remoteConnector = startConnector;
            plugConnector.RefreshRenderables();

            // Finally, create a cable from the start of our little world to here.
            CreateCable(desc, plugConnector);
        }
    }

    private void CreateCable(CableDesc desc, PowerConnector plugConnector) // @redux
    {
        GameObject go = new GameObject();
        go.transform.parent = m_wires;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        Transform start = new GameObject().transform;
        start.parent = m_wires;
        start.localPosition = Vector3.zero;
        start.localEulerAngles = new Vector3(0, 180, 0);
        start.localScale = Vector3.one;

        Transform[] wayPoints;
        // With slot waypoints the path is start, each waypoint in order, then the plug, so three
        // waypoints give five points. Without them the path is two points.
        if (m_slot != null && m_slot.psuCableWaypoints != null && m_slot.psuCableWaypoints.Count > 0)
        {
            wayPoints = new Transform[m_slot.psuCableWaypoints.Count + 2];
            wayPoints[0] = start;
            wayPoints[wayPoints.Length - 1] = plugConnector.transform;
            for (int i = 0; i < m_slot.psuCableWaypoints.Count; i++)
            {
                wayPoints[i + 1] = m_slot.psuCableWaypoints[i];
            }
        }
        else
        {
            wayPoints = new Transform[] { start, plugConnector.transform };
        }

        CableMesh cm = go.AddComponent<CableMesh>();
        // Styling comes from the default cables, not from m_cableVisuals.
        cm.Init(desc, PartsDatabase.GetCableVisuals(PartsDatabase.GetDefaultCables()), wayPoints, false, desc.m_startRigidity, desc.m_endRigidity, true);

        MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();
        MeshRenderer plugMeshRenderer = plugConnector.GetComponentInChildren<MeshRenderer>();
        // The cable's renderer and the first renderer under the plug become the fake connector's
        // toHide set.
        plugConnector.toHide = new Renderer[] { meshRenderer, plugMeshRenderer };
    }
}
