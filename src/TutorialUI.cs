/*
 * The tutorial panel of the HUD.
 */
using UnityEngine;

public class TutorialUI : MonoBehaviour
{
}
