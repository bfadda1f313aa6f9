/*
 * Stand-in for UnityEngine.MeshFilter: holds the mesh of its GameObject.
 */
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get { return sharedMesh ?? (sharedMesh = new Mesh()); }
            set { sharedMesh = value; }
        }
    }
}
