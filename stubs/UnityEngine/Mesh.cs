/*
 * Stand-in for UnityEngine.Mesh: vertices, triangles and normals, with bounds and normals
 * computed from them.
 */
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] m_vertices = new Vector3[0];

        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Bounds bounds { get; set; }

        public Vector3[] vertices
        {
            // Returns the stored array itself; Unity returns a fresh copy on each read.
            get { return m_vertices; }
            // Here setting vertices recomputes bounds and setting triangles does not; Unity
            // recomputes bounds when triangles are assigned.
            set
            {
                m_vertices = value;
                RecalculateBounds();
            }
        }

        public int vertexCount
        {
            get { return m_vertices.Length; }
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Vector3 min = m_vertices[0];
            Vector3 max = m_vertices[0];
            foreach (Vector3 v in m_vertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Each vertex gets the normalised sum of the face normals of the triangles that use it.
        public void RecalculateNormals()
        {
            Vector3[] sum = new Vector3[m_vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = m_vertices[triangles[i + 1]] - m_vertices[triangles[i]];
                Vector3 b = m_vertices[triangles[i + 2]] - m_vertices[triangles[i]];
                Vector3 n = new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
                for (int k = 0; k < 3; k++)
                {
                    sum[triangles[i + k]] += n;
                }
            }
            for (int i = 0; i < sum.Length; i++)
            {
                sum[i] = sum[i].normalized;
            }
            normals = sum;
        }
    }
}
