/*
 * Marks the end-of-day summary panel, which the onboarding checks for before it shows a pop-up.
 */
using UnityEngine;

public class DaySummary : MonoBehaviour
{
}
