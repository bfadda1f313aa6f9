/*
 * Sits on a cable laid in a PC. Uninstall takes the cable out: its object goes at the end of the frame.
 */
using UnityEngine;

public class CableInstance : MonoBehaviour
{
    public void Uninstall()
    {
        Destroy(gameObject);
    }
}
