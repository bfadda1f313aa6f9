/*
 * The in-game save and load menu panel.
 */
using UnityEngine;

public class SaveLoadMenu : MonoBehaviour
{
}
