/*
 * Host jobs of the career calendar, the main menu's career buttons, the shaped UI hit test and the
 * credits: each builds the objects its scene would hold, runs the input given and prints what shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Program
{
	// ---- calendar TODAY [DAY=TEXT[=RRGGBB|=hidden]...] [prev|next|endday|click N...] ----

	// A career whose calendar starts on the 1st of today's month, with a cell prefab for the widget.
	public static CalendarWidget BuildCalendar(DateTime today, out CareerStatus career)
	{
		// The career is not activated here: Calendar adds the setup events to its calendar first
		// and only then activates it, so those events are present before the widget first builds
		// its cells.
		GameObject careerGo = Inactive("Career");
		career = Add<CareerStatus>(careerGo, c =>
		{
			// The calendar counts days from the 1st of today's month and m_today is a zero-based
			// index into that count, so a today on the 15th gives m_today 14.
			c.m_calendar.m_startDate = new DateTime(today.Year, today.Month, 1);
			c.m_calendar.m_today = today.Day - 1;
		});

		// The event-item and day-cell prefabs are registered with Resources under UI/ paths as
		// well as being wired into the prefab fields below.
		GameObject item = Inactive("CalendarItem");
		Add<CalendarItem>(item, i => { i.m_backing = Add<Image>(item); i.m_text = Add<Text>(UI("Text", item.transform)); });
		Resources.Register("UI/CalendarItem", item);

		GameObject cell = Inactive("CalendarDay");
		Add<Button>(cell);
		Add<CalendarDay>(cell, d =>
		{
			d.m_backing = Add<Image>(cell);
			d.m_date = Add<Text>(UI("Date", cell.transform));
			d.m_day = Add<Text>(UI("Day", cell.transform));
			// The day number starts black; ShowCalendar reads this colour back and marks a cell
			// '!' only for pure red (r 1, g 0) and '~' for a green above 0.8, so black gives no
			// mark.
			d.m_day.color = new Color(0, 0, 0);
			d.m_events = Add<ScrollRect>(UI("Events", cell.transform));
			// ShowCalendar looks for CalendarItems only under this content transform, so events
			// have to be parented here to be printed.
			d.m_events.content = UI("Content", d.m_events.transform).transform as RectTransform;
			d.m_itemPrefab = item.GetComponent<CalendarItem>();
			// ShowCalendar reads the active flags of the day-off image and the Today object to
			// print 'o' and '@'.
			d.m_dayOff = Add<Image>(UI("DayOff", cell.transform));
			d.m_today = UI("Today", cell.transform);
		});
		Resources.Register("UI/CalendarDay", cell);

		GameObject root = Inactive("Calendar");
		CalendarWidget widget = Add<CalendarWidget>(root, w =>
		{
			w.m_calendarContainer = UI("Grid", root.transform).transform;
			w.m_calendarCellPrefab = cell.GetComponent<CalendarDay>();
			w.m_monthYear = Add<Text>(UI("MonthYear", root.transform));
			// ShowCalendar keeps only the first three characters of each weekday text, so each of
			// the seven needs at least three or Substring throws.
			w.m_dayOfWeek = Enumerable.Range(0, 7).Select(i => Add<Text>(UI("DayOfWeek" + i, root.transform))).ToArray();
		});
		return widget;
	}

	static CalendarEvent ParseEvent(string arg)
	{
		string[] p = arg.Split('=');
		// DAY is one-based and stored zero-based: "5=Payday=FF8000" gives m_day 4, colour (1,
		// 0.502, 0). The default blue stays when there is no third field, and also with "hidden",
		// which only clears m_visible.
		CalendarEvent ev = new CalendarEvent { m_day = int.Parse(p[0]) - 1, m_description = p[1], m_colour = new Color(0.2f, 0.4f, 1f) };
		ev.m_visible = p.Length < 3 || p[2] != "hidden";
		// The colour is read as three two-digit hex pairs, so fewer than six digits throws.
		if (p.Length > 2 && ev.m_visible)
			ev.m_colour = new Color(Convert.ToInt32(p[2].Substring(0, 2), 16) / 255f, Convert.ToInt32(p[2].Substring(2, 2), 16) / 255f, Convert.ToInt32(p[2].Substring(4, 2), 16) / 255f);
		return ev;
	}

	// Each cell: day number, then ! past (red), ~ other month (grey), o day off, @ today.
	public static List<string> ShowCalendar(CalendarWidget widget)
	{
		// The header is the month-year text, then each weekday cut to three letters and
		// right-aligned in five characters.
		List<string> lines = new List<string> { widget.m_monthYear.text, string.Join(" ", widget.m_dayOfWeek.Select(t => t.text.Substring(0, 3).PadLeft(5))) };
		List<string> events = new List<string>();
		CalendarDay[] cells = widget.m_calendarContainer.GetComponentsInChildren<CalendarDay>();
		// Cells are printed seven to a row using integer division, so 42 cells give six rows and
		// any cells past the last full row are left out of the grid but still have their events
		// listed.
		for (int row = 0; row < cells.Length / 7; row++)
			lines.Add(string.Join(" ", cells.Skip(row * 7).Take(7).Select(c => (c.m_day.text + (c.m_day.color.g == 0 && c.m_day.color.r == 1 ? "!" : c.m_day.color.g > 0.8f ? "~" : "")
				+ (c.m_dayOff.gameObject.activeSelf ? "o" : "") + (c.m_today.activeSelf ? "@" : "")).PadLeft(5))));
		// Each event's backing colour is printed as hex, channel times 255 rounded: the default
		// (0.2, 0.4, 1) prints as #3366FF.
		foreach (CalendarDay c in cells)
			foreach (CalendarItem i in c.m_events.content.GetComponentsInChildren<CalendarItem>())
				events.Add("  " + c.m_date.text + ": " + i.m_text.text + " #" + string.Concat(new[] { i.m_backing.color.r, i.m_backing.color.g, i.m_backing.color.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2"))));
		lines.AddRange(events);
		return lines;
	}

	public static void Calendar(string[] args)
	{
		// Only the yyyy-MM-dd form parses; anything else throws before the scene is built.
		DateTime today = DateTime.ParseExact(args[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);
		CareerStatus career;
		CalendarWidget widget = BuildCalendar(today, out career);
		// The handler prints the zero-based day index the widget passes and that day's date in the
		// long "D" format.
		widget.m_onClickDay = d => Say("clicked day " + d + ": " + career.GetCalendar().GetDateString(d, "D"));
		int i = 1;
		// Arguments with '=' right after the date are setup events added straight to the list; the
		// loop stops at the first other argument and leaves i there for the action loop.
		for (; i < args.Length && args[i].Contains("="); i++)
			career.m_calendar.m_events.Add(ParseEvent(args[i]));
		Activate(career.gameObject);
		Activate(widget.gameObject);
		Step();
		ShowCalendar(widget).ForEach(Say);
		for (; i < args.Length; i++)
		{
			string a = args[i];
			// For click the echo also shows the cell index taken from the next argument.
			Say("> " + a + (a == "click" ? " " + args[i + 1] : ""));
			if (a.Contains("="))
				career.AddCalendarEvent(ParseEvent(a));
			else if (a == "prev" || a == "next")
				widget.ChangeMonth(a == "prev" ? -1 : 1);
			else if (a == "endday")
				career.EndDay();
			else if (a == "click")
			{
				// The cell is a zero-based child index in the grid, and ++i consumes that
				// argument; a non-interactable button is left unclicked, and continue skips the
				// frame and reprint so only the handler's line shows.
				Button b = widget.m_calendarContainer.GetChild(int.Parse(args[++i])).GetComponent<Button>();
				if (b.interactable)
					b.onClick.Invoke();
				continue;
			}
			// Each other action gets one frame before the whole calendar is printed again.
			Step();
			ShowCalendar(widget).ForEach(Say);
		}
	}

	// ---- main-menu [LASTPLAYED] [SAVEMODE...] [hardunlocked] [click ID[.OPTION]...] ----

	public static Dictionary<string, string> s_careerOptions = new Dictionary<string, string> { { "continue", "m_continue" }, { "load", "m_loadGame" }, { "new", "m_newGame" }, { "hard", "m_newGameHard" } };

	// The main menu with one button a career; the career buttons wait for the managers' data.
	public static CareerModeButton[] BuildMainMenu(out GameObject preview)
	{
		// ShowCareerButton reads EventSystem.current to report focus, so an event system has to
		// exist.
		Woken<EventSystem>("EventSystem");
		GameObject managers = Inactive("Managers");
		preview = Inactive("CareerPreview", managers.transform);
		GameObject p = preview;
		// The manager's app ids and preview object are set before Activate runs on the managers.
		Add<CareerModeManager>(managers, m => { Serialized(m, "m_eSportsAppId", 2001u); Serialized(m, "m_itAppId", 2002u); Serialized(m, "m_careerPreview", p); });
		Add<WorkshopManager>(managers);
		// The managers are active before the menu is built, so they already exist when the career
		// buttons start.
		Activate(managers);

		GameObject menu = Inactive("MainMenu"), load = Inactive("LoadMenu", menu.transform);
		Add<MainMenu>(menu, m => Serialized(m, "m_loadMenu", load));
		// One background per CareerID name, in enum order.
		Add<MenuContextManager>(menu, m => Serialized(m, "m_backgrounds", Enum.GetNames(typeof(CareerID)).Select(n => Child("Background" + n, menu.transform)).ToArray()));
		CareerModeButton[] buttons = Enum.GetValues(typeof(CareerID)).Cast<CareerID>().Select(id =>
		{
			GameObject go = Child(id.ToString(), menu.transform);
			return Add<CareerModeButton>(go, b =>
			{
				// New and Hard sit directly under the inactive Options object, while Continue and
				// Load sit one level deeper under ContinueOptions, so each group can be shown or
				// hidden on its own.
				GameObject options = Inactive("Options", go.transform), cont = Child("ContinueOptions", options.transform);
				Serialized(b, "m_id", id);
				Serialized(b, "m_career", Add<Button>(go));
				Serialized(b, "m_optionsParent", options);
				Serialized(b, "m_continueOptions", cont);
				Serialized(b, "m_lock", Add<Image>(UI("Lock", go.transform)));
				Serialized(b, "m_newIcon", Child("NewIcon", go.transform).transform);
				Serialized(b, "m_everSeenPlayerPrefsKey", "Seen" + id);
				Serialized(b, "m_continue", Add<Button>(Child("Continue", cont.transform)));
				Serialized(b, "m_loadGame", Add<Button>(Child("Load", cont.transform)));
				Serialized(b, "m_newGame", Add<Button>(Child("New", options.transform)));
				// The None career gets no hard-mode button, so its m_newGameHard field stays null.
				if (id != CareerID.None)
					Serialized(b, "m_newGameHard", Add<Button>(Child("Hard", options.transform)));
			});
		}).ToArray();
		// The menu is activated only after every button's fields are set.
		Activate(menu);
		return buttons;
	}

	public static string ShowCareerButton(CareerModeButton b)
	{
		Func<string, GameObject> go = n => ((Component)Serialized(b, n)).gameObject;
		// An option is listed only when its field is set and its object is active in the
		// hierarchy; the null check comes first because go would throw on the None career's
		// missing hard button.
		string options = string.Join(" ", s_careerOptions.Where(o => Serialized(b, o.Value) != null && go(o.Value).activeInHierarchy).Select(o => o.Key));
		GameObject selected = EventSystem.current.currentSelectedGameObject;
		// "expanded" means the career button itself is no longer interactable; focus is printed
		// only when the selected object lies under this button.
		return Serialized(b, "m_id") + ": " + (go("m_lock").activeSelf ? "locked" : "unlocked") + (go("m_newIcon").activeSelf ? ", new" : "")
			+ (((Button)Serialized(b, "m_career")).interactable ? "" : ", expanded") + ", options [" + options + "]"
			+ (selected != null && selected.GetComponentInParent<CareerModeButton>() == b ? ", focus " + selected.name : "");
	}

	public static void MainMenu(string[] args)
	{
		// Saves go to a per-process temporary folder, removed at the end, so runs do not share or
		// leave save files.
		SaveLoadSystem.s_folder = Path.Combine(Path.GetTempPath(), "main-menu-saves-" + Environment.ProcessId);
		// Arguments before "click" set up prefs and saves; those after are clicks. Without
		// "click", clickAt is -1, every argument is setup and the click loop never runs.
		int clickAt = Array.IndexOf(args, "click");
		string[] setup = clickAt < 0 ? args : args.Take(clickAt).ToArray();
		foreach (string a in setup)
		{
			CareerID id;
			GameMode mode;
			// Enum.TryParse also accepts numbers, so a numeric argument is taken as a CareerID
			// here. Any argument matching none of the three forms is ignored.
			if (Enum.TryParse(a, out id))
				PlayerPrefs.SetInt("LastCareerModePlayed", (int)id);
			else if (Enum.TryParse(a, out mode))
				SaveLoadSystem.Save("save" + mode, mode);
			else if (a == "hardunlocked")
				PlayerPrefs.SetInt("HardModeUnlocked", 1);
		}
		GameObject preview;
		CareerModeButton[] buttons = BuildMainMenu(out preview);
		// The load menu object is read back from the MainMenu through the first button's parent.
		GameObject load = (GameObject)Serialized(buttons[0].GetComponentInParent<MainMenu>(), "m_loadMenu");
		// Three frames pass before the first print.
		Step(3);
		foreach (CareerModeButton b in buttons)
			Say(ShowCareerButton(b));
		for (int i = clickAt + 1; clickAt >= 0 && i < args.Length; i++)
		{
			// A click is ID or ID.OPTION: the ID must match a button's career name or First
			// throws, and the option must be continue, load, new or hard or the dictionary lookup
			// throws.
			string[] p = args[i].Split('.');
			CareerModeButton b = buttons.First(x => Serialized(x, "m_id").ToString() == p[0]);
			Button button = (Button)Serialized(b, p.Length > 1 ? s_careerOptions[p[1]] : "m_career");
			Say("> click " + args[i]);
			// A click only goes through on a button that is interactable and active in the
			// hierarchy, as a player's would.
			if (button.interactable && button.gameObject.activeInHierarchy)
				button.onClick.Invoke();
			Step(2);
			foreach (CareerModeButton x in buttons)
				Say(ShowCareerButton(x));
			Say("career preview " + Shown(preview) + ", load menu " + Shown(load) + ", last career played " + (CareerID)PlayerPrefs.GetInt("LastCareerModePlayed"));
		}
		// Removes the save folder made for this run, with all saves in it.
		if (Directory.Exists(SaveLoadSystem.s_folder))
			Directory.Delete(SaveLoadSystem.s_folder, true);
	}

	// ---- ui-hit X Y... [edge] ----

	// A 200x200 button on an overlay canvas at the screen's centre, whose 2D collider is a 120x60
	// box right of its centre; `edge` turns it side-on so that no point reaches its plane.
	public static Collider2DRaycastFilter BuildShapedButton(bool edge)
	{
		GameObject go = Inactive("ShapedButton");
		RectTransform rt = go.AddComponent<RectTransform>();
		rt.sizeDelta = new Vector2(200, 200);
		// Unrotated, the collider box spans 940 to 1060 across and 510 to 570 up in screen pixels:
		// 120 wide centred 40 right of 960, 60 tall around 540.
		rt.position = new Vector3(960, 540, 0);
		if (edge)
			rt.Rotate(new Vector3(0, 90, 0));
		Add<BoxCollider2D>(go, c => { c.size = new Vector2(120, 60); c.offset = new Vector2(40, 0); });
		Collider2DRaycastFilter filter = Add<Collider2DRaycastFilter>(go);
		Activate(go);
		return filter;
	}

	public static void UiHit(string[] args)
	{
		Collider2DRaycastFilter filter = BuildShapedButton(args.Contains("edge"));
		// The remaining arguments are read as X Y pairs; an odd last value is ignored.
		string[] pts = args.Where(a => a != "edge").ToArray();
		for (int i = 0; i + 1 < pts.Length; i += 2)
		{
			Vector2 p = new Vector2(float.Parse(pts[i], CultureInfo.InvariantCulture), float.Parse(pts[i + 1], CultureInfo.InvariantCulture));
			// With the box above, 1000 540 lies inside it and 930 540 lies outside.
			Say(pts[i] + " " + pts[i + 1] + ": " + (filter.IsRaycastLocationValid(p, null) ? "hit" : "miss"));
		}
	}

	// ---- credits [hold] [back] ----

	// The credits screen over the walking state: title and names templates in a vertical layout,
	// and a video of `seconds`.
	public static Credits BuildCredits(float seconds)
	{
		// Credits is run as a GameController state, so a controller has to exist first.
		Woken<GameController>("GameController");
		GameObject go = Inactive("Credits");
		Credits credits = Add<Credits>(go, c =>
		{
			GameObject list = UI("List", go.transform);
			Serialized(c, "m_creditsContainer", list.transform);
			Serialized(c, "m_verticalLayoutGroup", Add<VerticalLayoutGroup>(list, v => v.spacing = 10));
			Text title = Add<Text>(UI("Title", list.transform)), names = Add<Text>(UI("Names", list.transform));
			// Both text templates are made inactive.
			title.text = names.text = "template";
			title.fontSize = 40;
			title.gameObject.SetActive(false);
			names.gameObject.SetActive(false);
			Serialized(c, "m_title", title);
			Serialized(c, "m_names", names);
			GameObject video = UI("Video", go.transform);
			Add<RawImage>(video);
			// The video clip's length is the given seconds, which Credits sets to 5.
			Serialized(c, "m_videoPlayer", Add<VideoPlayer>(video, v => v.clip = new VideoClip { length = seconds }));
			Serialized(c, "m_textPositionUpAndBottomOffset", 100f);
		});
		return credits;
	}

	public static void Credits(string[] args)
	{
		Credits credits = BuildCredits(5);
		// The credits become the current state as a UIState with its back button turned off.
		UIState state = new UIState(credits.gameObject);
		state.SetBackButton(false);
		GameController.Get().SetCurrentState(state);
		Transform list = (Transform)Serialized(credits, "m_creditsContainer");
		// GetComponentsInChildren skips inactive objects by default, so the two hidden templates
		// are not printed.
		foreach (Text t in list.GetComponentsInChildren<Text>())
			Say("entry (" + t.preferredHeight + "): " + t.text.Replace("\n", "|"));
		Say("total height " + Serialized(credits, "m_totalTextHeight") + ", scroll speed " + Serialized(credits, "m_scrollSpeed") + " a second");
		// With hold, the action stays held for the whole run.
		if (args.Contains("hold"))
			Hold(PCBSInput.m_action, true);
		// Runs for at most 400 frames and stops as soon as the credits object is no longer active.
		for (int frame = 1; frame <= 400 && credits.gameObject.activeSelf; frame++)
		{
			// With back, frame 60 presses menu back in place of a plain Step.
			if (frame == 60 && args.Contains("back"))
				Press(PCBSInput.m_menuBack);
			else
				Step();
			// A line is printed every 30 frames and on the frame the credits close.
			if (frame % 30 == 0 || !credits.gameObject.activeSelf)
				Say("frame " + frame + ": video " + ((VideoPlayer)Serialized(credits, "m_videoPlayer")).time.ToString("F2") + " s, text y " + ((RectTransform)list).anchoredPosition.y.ToString("F1"));
		}
		Say(credits.gameObject.activeSelf ? "credits still showing" : "credits left, " + State());
	}
}
