/*
 * Stand-in for UnityEngine.Renderer: draws nothing; holds its enabled flag and materials.
 */
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_materials = new Material[0];

        public bool enabled { get; set; } = true;

        // As the engine, the first read gives the renderer a material of its own.
        public Material material
        {
            get
            {
                if (m_materials.Length == 0)
                {
                    m_materials = new Material[] { new Material() };
                }
                return m_materials[0];
            }
            set { m_materials = new Material[] { value }; }
        }

        public Material[] materials
        {
            get { return m_materials; }
            set { m_materials = value; }
        }
    }
}
