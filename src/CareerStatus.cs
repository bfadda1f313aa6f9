/*
 * The running career: cash, shares, business name, inventory, deliveries waiting, jobs, upgrades,
 * tutorials done and the calendar. One lives in a career's scene; a save (or a host) fills its
 * fields before it wakes, as a scene load does. Renames, calendar changes and the end of a day are
 * announced through the static events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CareerStatus : MonoBehaviour
{
	public static event Action s_updateCalenderEvent;
	public static event Action s_onDayEnd;
	public static event Action s_onBusinessNameChanged;

	static CareerStatus s_instance;

	public string m_businessName;
	public int m_cash;
	public float m_shares;
	public bool m_hardMode;
	public Calendar m_calendar = new Calendar();
	public List<PartInstance> m_inventory = new List<PartInstance>();
	public List<PartInstance> m_deliveries = new List<PartInstance>();
	public List<Job> m_jobs = new List<Job>();
	public List<string> m_upgrades = new List<string>();
	public List<GameTutorial> m_tutorialsDone = new List<GameTutorial>();

	void Awake()
	{
		s_instance = this;
	}

	public static CareerStatus Get()
	{
		return s_instance;
	}

	public static bool IsHardMode()
	{
		return s_instance && s_instance.m_hardMode;
	}

	public Calendar GetCalendar()
	{
		return m_calendar;
	}

	public void AddCalendarEvent(CalendarEvent ev)
	{
		m_calendar.m_events.Add(ev);
		if (s_updateCalenderEvent != null)
			s_updateCalenderEvent();
	}

	public void EndDay()
	{
		m_calendar.m_today++;
		if (s_onDayEnd != null)
			s_onDayEnd();
	}

	public string GetBusinessName()
	{
		return m_businessName;
	}

	public void SetBusinessName(string name)
	{
		m_businessName = name;
		if (s_onBusinessNameChanged != null)
			s_onBusinessNameChanged();
	}

	public int GetCash()
	{
		return m_cash;
	}

	public void AddCash(int amount)
	{
		m_cash += amount;
	}

	public float GetShares()
	{
		return m_shares;
	}

	public IEnumerable<PartInstance> GetInventory()
	{
		return m_inventory;
	}

	public void AddItemToInventory(PartInstance part)
	{
		m_inventory.Add(part);
	}

	public void RemoveItemFromInventory(PartInstance part)
	{
		m_inventory.Remove(part);
	}

	public bool DeliveriesWaiting()
	{
		return m_deliveries.Count > 0;
	}

	public List<PartInstance> ListDeliveries()
	{
		return new List<PartInstance>(m_deliveries);
	}

	// Everything delivered goes into the inventory.
	public void CollectDeliveries()
	{
		m_inventory.AddRange(m_deliveries);
		m_deliveries.Clear();
	}

	public bool WantsTutorial(GameTutorial tutorial)
	{
		return !m_tutorialsDone.Contains(tutorial);
	}

	// Ticks a tutorial off once its step is done.
	public void CheckTutorial(GameTutorial tutorial)
	{
		if (!m_tutorialsDone.Contains(tutorial))
			m_tutorialsDone.Add(tutorial);
	}

	public bool IsUpgradeActive(string upgradeId)
	{
		return m_upgrades.Contains(upgradeId);
	}

	public IEnumerable<Job> GetJobs()
	{
		return m_jobs;
	}
}
