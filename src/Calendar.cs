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

	// ChangeMonth lets the grid show December 9999, whose last cell is 1 January 10000, past what a
	// DateTime holds: such a day is given 400 years (146097 days) earlier, the same day, month and weekday,
	// and its date string is written with its real year.
	public DateTime GetDate(int day)
	{
		return m_startDate.AddDays(IsPastDateTimeRange(day) ? day - 146097 : day);
	}

	public string GetDateString(int day, string format)
	{
		DateTime date = GetDate(day);
		string text = date.ToString(format, new CultureInfo(I2.Loc.ScriptLocalization.Calendar.LOCALE));
		return IsPastDateTimeRange(day) ? text.Replace(date.Year.ToString(), (date.Year + 400).ToString()) : text;
	}

	bool IsPastDateTimeRange(int day)
	{
		return day > (DateTime.MaxValue - m_startDate).Days;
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
