/*
 * One entry in the career calendar: the day it falls on, its text, its colour and whether the
 * calendar shows it.
 */
using UnityEngine;

public class CalendarEvent
{
	public int m_day;
	public string m_description;
	public Color m_colour;
	public bool m_visible = true;

	public string GetDescription()
	{
		return m_description;
	}

	public Color GetColour()
	{
		return m_colour;
	}

	public bool IsVisible()
	{
		return m_visible;
	}
}
