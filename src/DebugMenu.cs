/*
 * The debug menu panel (hidden by the HUD at start).
 */
using UnityEngine;

public class DebugMenu : MonoBehaviour
{
}
