/*
 * Shows one calendar event as its description text on a backing tinted with the event's colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarItem : MonoBehaviour 
{
	public Image m_backing;
	public Text m_text;

    public void Init(CalendarEvent ev)
	{
		m_text.text = ev.GetDescription();
		m_backing.color = ev.GetColour();
	}
}
