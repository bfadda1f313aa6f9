/*
 * Holds a cable style (bundle kind, material ordering and two rows of positional materials) and
 * builds a stand-alone preview of it. BuildPreview makes a root object under the given parent and
 * lays out three sample cables as rising spirals of waypoints. It meshes each cable with
 * CableMesh, using this component as the visuals, and attaches scaled-down start and end plugs.
 * Destroying the returned root removes the whole preview.
 */
using System.Collections.Generic;
using UnityEngine;

public class CableVisuals : MonoBehaviour
{
    public enum Bundle
    {
        Sleeved,
        PartialSleeved,
        Tight,
        Loose,
        Ribbon
    }

    public enum MaterialOrder
    {
        ByType,           // Would need a scheme for grouping by type, e.g. heat emitted.
        PositionLoop,     // Loop back to the start when wires exceed materials.
        PositionFromEnds, // Favour materials at either extreme.
        SharedAcross      // For loose bundles that share heat, power, etc.
    }

    public enum MaterialUse
    {
        Ground,
        Pos12v,
        Pos5v,
        Pos3v,
        PowerOn,
        Neg12v,
        Standby,
        PowerOK,
        Signal,
        DigitalControl,
        HardDrive,
        PowerLED,
        PowerSwitch,
        ResetSwitch,
        CaseSignal,
        Sleeve,
        NotConnected
    }

    public Bundle m_bundle;
    public MaterialOrder m_order;
    [HideInInspector]
    public Material[] m_materials;
    public Material[] m_positionalMaterialsTopRow;
    public Material[] m_positionalMaterialsBottomRow;

    public void Validate()
    {
    }

    /// <summary>
    /// The root copies the parent's world pose. Waypoints go under one child and cables under the
    /// root itself.
    /// </summary>
    public GameObject BuildPreview(Transform parent)
    {
        // This visualisation of CPU cables showcases materials and ordering.
        GameObject prev = new GameObject();  // @testing
        prev.transform.parent = parent;
        prev.transform.position = parent.position;
        prev.transform.rotation = parent.rotation;

        GameObject prevComponents = new GameObject();
        prevComponents.transform.parent = prev.transform;
        prevComponents.transform.localPosition = Vector3.zero;
        prevComponents.transform.localEulerAngles = Vector3.zero;

        // Each call picks a description for one fixed pair of Cable.genericIds entries, giving one
        // sample cable.
        List<CableDesc> descs = new List<CableDesc>();
        descs.Add(PartsDatabase.ChooseCableDesc(Cable.genericIds[17][0], Cable.genericIds[18][0]));
        descs.Add(PartsDatabase.ChooseCableDesc(Cable.genericIds[1][0], Cable.genericIds[7][0]));
        descs.Add(PartsDatabase.ChooseCableDesc(Cable.genericIds[3][0], Cable.genericIds[19][0]));

        for (int s = 0; s < descs.Count; s++)
        {
            // A cable from a specific source.
            var wayPoints = new List<Transform>();
            float yOffset = 0;
            // z takes the values 30, 90, ..., 690, so there are 12 waypoints 60° apart, almost two
            // full turns.
            for (float z = 30f; z <= 360f + 330f; z += 60f)
            {
                GameObject traGo = new GameObject();
                traGo.transform.parent = prevComponents.transform; // @testing
                // Yaw is set first because the position uses the rotated right axis. Each point
                // sits 0.15 out and rises 0.003 per step, and cable s is shifted s × 0.045 along
                // the parent's right so the spirals stay apart.
                traGo.transform.eulerAngles = new Vector3(0, -z, 0);
                traGo.transform.position = parent.position + (traGo.transform.right * 0.15f) + (traGo.transform.up * yOffset) + (parent.transform.right * (s * 0.15f * 0.3f));
                yOffset += 0.003f;
                wayPoints.Add(traGo.transform);
            }
            // The start plug is parented to this waypoint, so it inherits the flipped facing.
            wayPoints[0].Rotate(new Vector3(0, 180, 0));

            CableDesc desc = descs[s];

            GameObject cable = new GameObject(); // @testing
            cable.transform.parent = prev.transform;
            cable.transform.localPosition = Vector3.zero;
            cable.transform.localEulerAngles = Vector3.zero;
            CableMesh cm = cable.AddComponent<CableMesh>();
            cm.Init(desc, this, wayPoints.ToArray(), true, desc.m_startRigidity, desc.m_endRigidity, true);

            // Both plugs follow their end waypoints and shrink to 0.2 of the prefab scale; the
            // null checks skip scaling when nothing is instantiated.
            Plug startPlug = Instantiate(desc.m_start, wayPoints[0]);
            if (startPlug)
            {
                startPlug.transform.localScale *= 0.2f;
            }

            Plug endPlug = Instantiate(desc.m_end, wayPoints[wayPoints.Count - 1]);
            if (endPlug)
            {
                endPlug.transform.localScale *= 0.2f;
            }
        }

        return prev;
    }
}
