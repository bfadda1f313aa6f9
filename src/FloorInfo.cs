/*
 * Exposes the floor material set in the inspector through a read-only property.
 */
using UnityEngine;

public class FloorInfo : MonoBehaviour
{
    [SerializeField]
    private FloorMaterial m_material;


    public FloorMaterial Material
    {
        get { return m_material; }
    }
}
