/*
 * The options menu panel.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour
{
}
