/*
 * The HUD menu for choosing a workshop.
 */
using UnityEngine;

namespace PCBS
{
    public class WorkshopSelectionMenu : MonoBehaviour
    {
    }
}
