/*
 * The career's calendar: day indices counted from its start date, today's index, working days
 * (weekends are off) and the events on each day. Dates are written in the culture that the
 * Calendar/LOCALE term names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class Calendar
{
	public DateTime m_startDate;
	public int m_today;
	public List<CalendarEvent> m_events = new List<CalendarEvent>();

	// The grid of December 9999 runs past the last date a DateTime holds; those cells stay on it.
	public DateTime GetDate(int day)
	{
		return day > (DateTime.MaxValue - m_startDate).Days ? DateTime.MaxValue.Date : m_startDate.AddDays(day);
	}

	public string GetDateString(int day, string format)
	{
		return GetDate(day).ToString(format, new CultureInfo(I2.Loc.ScriptLocalization.Calendar.LOCALE));
	}

	public int GetToday()
	{
		return m_today;
	}

	public bool IsWorkingDay(int day)
	{
		DayOfWeek dow = GetDate(day).DayOfWeek;
		return dow != DayOfWeek.Saturday && dow != DayOfWeek.Sunday;
	}

	public IEnumerable<CalendarEvent> GetEventsOnDay(int day)
	{
		return m_events.Where(x => x.m_day == day);
	}
}
