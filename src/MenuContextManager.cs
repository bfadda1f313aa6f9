/*
 * Switches the main menu's background to the one of the career in focus.
 */
using UnityEngine;

public class MenuContextManager : MonoBehaviour
{
    // One background for each CareerID, in the enum's order.
    [SerializeField]
    private GameObject[]        m_backgrounds;

    public void SetContext(CareerID id)
    {
        for (int i = 0; i < m_backgrounds.Length; i++)
        {
            m_backgrounds[i].SetActive(i == (int)id);
        }
    }
}
