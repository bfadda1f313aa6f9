/*
 * The workshop's sun: TimeOfDay in hours (0-24) turns this object, the sun light, about the x axis,
 * below the horizon at night and highest at noon.
 */
using UnityEngine;

public class DayNightCycle : MonoBehaviour
{
    [SerializeField]
    private float m_timeOfDay = 12.0f;

    public float TimeOfDay
    {
        get { return m_timeOfDay; }
        set
        {
            m_timeOfDay = value;
            transform.localEulerAngles = new Vector3(value / 24.0f * 360.0f - 90.0f, 0, 0);
        }
    }
}
