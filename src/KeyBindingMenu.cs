/*
 * The key-binding menu panel.
 */
using UnityEngine;

public class KeyBindingMenu : MonoBehaviour
{
}
