/*
 * The mesh of one cable. Init runs a path through the waypoints (in this object's space), leaving
 * the first and entering the last straight out of the plug's back (against that waypoint's
 * forward) for a lead as long as the end's rigidity, smooths it (Catmull-Rom, 4 steps a span) or keeps it straight, sweeps a 6-sided ring
 * along it into a MeshFilter mesh and draws it on a MeshRenderer with the visuals' materials: all
 * positional materials for a showcase, else the visuals' own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CableMesh : MonoBehaviour
{
    private const int Sides = 6;
    private const int Steps = 4;
    private const float Radius = 0.004f;

    public void Init(CableDesc desc, CableVisuals visuals, Transform[] wayPoints, bool showcase, float startRigidity, float endRigidity, bool smooth)
    {
        int last = wayPoints.Length - 1;
        List<Vector3> points = new List<Vector3>();
        for (int i = 0; i <= last; i++)
        {
            Vector3 p = transform.InverseTransformPoint(wayPoints[i].position);
            Vector3 back = transform.InverseTransformDirection(wayPoints[i].forward);
            if (i == last && endRigidity > 0f)
            {
                points.Add(p - back * endRigidity);
            }
            points.Add(p);
            if (i == 0 && startRigidity > 0f)
            {
                points.Add(p - back * startRigidity);
            }
        }

        List<Vector3> path = new List<Vector3>();
        int steps = smooth ? Steps : 1;
        for (int i = 0; i + 1 < points.Count; i++)
        {
            Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, points.Count - 1)];
            for (int s = 0; s < steps; s++)
            {
                float t = (float)s / steps;
                path.Add(p1 + ((p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (t * t) + (p1 * 3f - p0 - p2 * 3f + p3) * (t * t * t)) * 0.5f);
            }
        }
        path.Add(points[points.Count - 1]);

        Vector3[] vertices = new Vector3[path.Count * Sides];
        List<int> triangles = new List<int>();
        for (int k = 0; k < path.Count; k++)
        {
            Vector3 tangent = (path[Math.Min(k + 1, path.Count - 1)] - path[Math.Max(k - 1, 0)]).normalized;
            Vector3 normal = Vector3.Cross(tangent, Math.Abs(tangent.y) < 0.9f ? Vector3.up : Vector3.right).normalized;
            Vector3 binormal = Vector3.Cross(tangent, normal);
            for (int j = 0; j < Sides; j++)
            {
                double a = j * 2 * Math.PI / Sides;
                vertices[k * Sides + j] = path[k] + (normal * (float)Math.Cos(a) + binormal * (float)Math.Sin(a)) * Radius;
                if (k > 0)
                {
                    int a0 = (k - 1) * Sides + j, a1 = (k - 1) * Sides + (j + 1) % Sides;
                    triangles.AddRange(new[] { a0, a0 + Sides, a1, a1, a0 + Sides, a1 + Sides });
                }
            }
        }

        Mesh mesh = gameObject.AddComponent<MeshFilter>().mesh;
        mesh.vertices = vertices;
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateNormals();

        List<Material> materials = new List<Material>();
        if (showcase)
        {
            materials.AddRange(visuals.m_positionalMaterialsTopRow);
            materials.AddRange(visuals.m_positionalMaterialsBottomRow);
        }
        else
        {
            materials.AddRange(visuals.m_materials);
        }
        gameObject.AddComponent<MeshRenderer>().materials = materials.ToArray();
    }
}
