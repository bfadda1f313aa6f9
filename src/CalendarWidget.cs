/*
 * Draws a five-week calendar grid around a focus day, rebuilding every cell whenever the focus
 * changes, the career calendar updates, or a day ends (which refocuses on today). The grid starts
 * on the Sunday on or before the first of the focus month. Each cell's button reports its day
 * index through `m_onClickDay` and is interactive only when that callback is set at rebuild time.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CalendarWidget : MonoBehaviour
{
	public Transform m_calendarContainer;
	public CalendarDay m_calendarCellPrefab;
	public Text m_monthYear;
	public Text[] m_dayOfWeek;
    public System.Action<int> m_onClickDay;

    int m_focusDay;

	void Start()
	{
		SetFocusDay(CareerStatus.Get().GetCalendar().GetToday());
		CareerStatus.s_updateCalenderEvent += UpdateCalendar;
		CareerStatus.s_onDayEnd += FocusToday;
	}

	void OnDestroy()
	{
		CareerStatus.s_onDayEnd -= FocusToday;
		CareerStatus.s_updateCalenderEvent -= UpdateCalendar;
	}

	public void FocusToday()
	{
		SetFocusDay(CareerStatus.Get().GetCalendar().GetToday());
	}

	public void SetFocusDay(int day)
	{
		m_focusDay = day;
		UpdateCalendar();
	}

    void OnClickDay(int day)
    {
        if (m_onClickDay != null)
            m_onClickDay(day);
    }

    void LocaliseDays()
    {
        // `DayNames` starts on Sunday, which matches the grid starting on a Sunday.
        string[] languageDayNames = new CultureInfo(I2.Loc.ScriptLocalization.Calendar.LOCALE).DateTimeFormat.DayNames;

        for( int i = 0; i < 7; i++)
        {
            m_dayOfWeek[i].text = languageDayNames[i];
        }
    }

	void UpdateCalendar()
	{
		int child;

		// `Destroy` is deferred to the end of the frame, so `childCount` does not shrink while
		// this loop runs.
		for (child = 0; child < m_calendarContainer.childCount; child++)
			Destroy(m_calendarContainer.GetChild(child).gameObject);

		LocaliseDays();

		Calendar cal = CareerStatus.Get().GetCalendar();
		System.DateTime focus = cal.GetDate(m_focusDay);
		m_monthYear.text = cal.GetDateString(m_focusDay, "y");

        // find first day of week for this month
		System.DateTime firstDay = focus.AddDays(-(focus.Day-1));
        // `DayOfWeek` counts Sunday as 0, so this steps back to the Sunday on or before the first
        // of the month. For a focus of 14 March where 1 March is a Wednesday (3), `firstDay`
        // becomes 26 February.
        firstDay = firstDay.AddDays(-(int)firstDay.DayOfWeek);

		// Turns that date back into a day index. In the example above, `dayOffset = m_focusDay -
		// 16`.
		int dayOffset = m_focusDay - (focus - firstDay).Days;

		for (child = 0; child < 5*7; child++)
		{
            // `clickDay` is declared inside the loop, so each cell's listener captures its own day
            // and not the final loop value.
            int clickDay = dayOffset + child;
            var widget = Instantiate(m_calendarCellPrefab, this.m_calendarContainer).Init(cal, clickDay, focus.Month);
            widget.GetComponent<Button>().onClick.AddListener(() => OnClickDay(clickDay) );
            widget.GetComponent<Button>().interactable = m_onClickDay != null;
        }
	}

	/// <summary>
	/// Steps the focus day one day at a time in direction `dir` until the month changes. Going back
	/// lands on the last day of the previous month, and going forward lands on the first day of the
	/// next. For example, from 30 January with `dir` 1 the focus moves two days to 1 February.
	/// Navigation stops at January 2000 and December 9999.
	/// </summary>
	public void ChangeMonth(int dir)
	{
		Calendar cal = CareerStatus.Get().GetCalendar();
		System.DateTime focus = cal.GetDate(m_focusDay);

		if (dir < 0)
		{
			if (focus.Year <= 2000 && focus.Month <= 1)
				return;
		}
		else
		{
			if (focus.Year >= 9999 && focus.Month >= 12)
				return;
		}

		for (int targetMonth = focus.Month; focus.Month == targetMonth; focus = focus.AddDays(dir))
		{
			m_focusDay += dir;
		}
		UpdateCalendar();
	}
}
