/*
 * Fills one calendar grid cell with its date and day number, greys out days from neighbouring
 * months, marks past days in red, and adds an item for each visible event. It also shows the
 * day-off and today markers, then returns itself so the caller can chain on `Init`.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CalendarDay : MonoBehaviour
{
	public Text m_date;
	public Text m_day;
	public ScrollRect m_events;
	public CalendarItem m_itemPrefab;
	public Image m_dayOff;
	public GameObject m_today;
	public Image m_backing;

    /// <summary>
    /// `day` is the calendar's day index, and `month` is the month the grid is showing, used to
    /// tell spill-over days apart.
    /// </summary>
    public CalendarDay Init(Calendar cal, int day, int month)
	{
		if (m_date)
			m_date.text = cal.GetDateString(day, "D");

		if (m_day)
		{
			m_day.text = cal.GetDate(day).Day.ToString();

			// Past days take priority, so a past day from another month is shown red and not
			// greyed.
			if (day < cal.GetToday())
			{
				m_day.color = Color.red;
			}
			else if (cal.GetDate(day).Month != month)
			{
				m_day.color = new Color(212f/255f, 211f/255f, 216f/255f);
				m_backing.color = new Color(233f/255f, 233f/255f, 237f/255f);

				// The day-off overlay takes the grey backing colour, so it blends into a
				// spill-over cell.
				if(m_dayOff)
					m_dayOff.color = m_backing.color;
			}
		}

		foreach (CalendarEvent ev in cal.GetEventsOnDay(day).Where(x => x.IsVisible()))
		{
			CalendarItem item = Instantiate(m_itemPrefab, m_events.content);
			item.Init(ev);
		}

		m_dayOff.gameObject.SetActive(!cal.IsWorkingDay(day));

		if (m_today)
			m_today.SetActive(day == cal.GetToday());
		
		return this;
	}
}
