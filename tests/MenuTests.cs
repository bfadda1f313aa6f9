/*
 * Tests of the career calendar, the main menu's career buttons, the shaped UI hit test and the
 * credits, run through the host's scenes, then of the rules they rest on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test. The constructor resets the engine and points saves at
/// a fresh folder. Dispose resets again, clears the owned DLC and deletes the folder.
/// </summary>
public class MenuTests : IDisposable
{
    /// <summary>
    /// The Guid in N format adds 32 hex digits, so every instance gets its own folder under the
    /// temp path.
    /// </summary>
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "menu-tests-" + Guid.NewGuid().ToString("N"));

    public MenuTests()
    {
        EngineLoop.Reset();
        // s_folder is static. Setting it per instance keeps one test's saves out of another's
        // menu.
        SaveLoadSystem.s_folder = m_dir;
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        SteamManager.s_ownedDLC.Clear();
        // A test that saves nothing may never create the folder, hence the check before the
        // recursive delete.
        if (Directory.Exists(m_dir))
            Directory.Delete(m_dir, true);
    }

    static CalendarWidget Calendar(string today, out CareerStatus career, params CalendarEvent[] events)
    {
        // The events are added before the career and widget are activated and a frame is stepped.
        // The first drawing the test reads therefore already includes them.
        CalendarWidget widget = Program.BuildCalendar(DateTime.Parse(today), out career);
        career.m_calendar.m_events.AddRange(events);
        Program.Activate(career.gameObject);
        Program.Activate(widget.gameObject);
        Program.Step();
        return widget;
    }

    static CareerModeButton[] Menu(out GameObject preview, params GameMode[] saves)
    {
        // One save per listed mode is written, named "save" plus the mode, before the menu is
        // built.
        foreach (GameMode mode in saves)
            SaveLoadSystem.Save("save" + mode, mode);
        CareerModeButton[] buttons = Program.BuildMainMenu(out preview);
        Program.Step(3);
        return buttons;
    }

    static void Click(CareerModeButton b, string option = "m_career")
    {
        ((Button)Program.Serialized(b, option)).onClick.Invoke();
        Program.Step(2);
    }

    static Credits ShowCredits()
    {
        Credits credits = Program.BuildCredits(5);
        UIState state = new UIState(credits.gameObject);
        // SetBackButton is called with false before the state is made current.
        state.SetBackButton(false);
        GameController.Get().SetCurrentState(state);
        return credits;
    }

    static float CreditsY(Credits c)
    {
        return ((RectTransform)Program.Serialized(c, "m_creditsContainer")).anchoredPosition.y;
    }

    // ---- one test per job ----

    [Fact]
    public void CalendarShowsFiveWeeksWithMarkersAndVisibleEvents()
    {
        CareerStatus career;
        CalendarWidget widget = Calendar("2026-04-14", out career,
            new CalendarEvent { m_day = 15, m_description = "Rent", m_colour = Color.red },
            new CalendarEvent { m_day = 16, m_description = "Secret", m_visible = false });
        // The grid starts on Sunday 29 March. Markers are '!' before today, '@' today, 'o' on
        // Sundays and Saturdays, and '~' on days of the next month.
        List<string> shown = Program.ShowCalendar(widget);
        Assert.Equal(new[]
        {
            "April 2026",
            "  Sun   Mon   Tue   Wed   Thu   Fri   Sat",
            " 29!o   30!   31!    1!    2!    3!   4!o",
            "  5!o    6!    7!    8!    9!   10!  11!o",
            " 12!o   13!   14@    15    16    17   18o",
            "  19o    20    21    22    23    24   25o",
            "  26o    27    28    29    30    1~   2~o",
            "  Thursday, April 16, 2026: Rent #FF0000",
        }, shown);
    }

    [Fact]
    public void CareerButtonsFollowDataSavesAndReopenLastCareer()
    {
        PlayerPrefs.SetInt("LastCareerModePlayed", (int)CareerID.Classic);
        CareerModeButton[] b = Menu(out _, GameMode.CAREER);
        // The three buttons show different states: None is new with no options, Classic (the last
        // career played) is expanded with Continue focused, and eSports is locked.
        Assert.Equal("None: unlocked, new, options []", Program.ShowCareerButton(b[0]));
        Assert.Equal("Classic: unlocked, expanded, options [continue load new], focus Continue", Program.ShowCareerButton(b[1]));
        Assert.Equal("eSports: locked, new, options []", Program.ShowCareerButton(b[2]));
        // This save is written after the menu is built, yet Continue is expected to load it, not
        // the one made by Menu.
        SaveLoadSystem.Save("zlast", GameMode.CAREER);
        Click(b[1], "m_continue");
        Assert.Equal(GameMode.CAREER, MainMenu.s_gameMode);
        Assert.Equal("zlast", MainMenu.s_saveToLoad.m_header.m_name);
        // Clicking None's career button comes first, and then its New Game button. New Game is
        // expected to set free build with no save to load, and to record None as the last career.
        Click(b[0]);
        Click(b[0], "m_newGame");
        Assert.Equal(GameMode.FREEBUILD, MainMenu.s_gameMode);
        Assert.Null(MainMenu.s_saveToLoad);
        Assert.Equal((int)CareerID.None, PlayerPrefs.GetInt("LastCareerModePlayed"));
    }

    [Fact]
    public void ShapedButtonHitsOnlyInsideItsCollider()
    {
        Collider2DRaycastFilter filter = Program.BuildShapedButton(false);
        // The two points are expected to fall inside and outside the button's collider. The camera
        // argument is null in both checks.
        Assert.True(filter.IsRaycastLocationValid(new Vector2(1059, 560), null));
        Assert.False(filter.IsRaycastLocationValid(new Vector2(880, 540), null));
    }

    [Fact]
    public void CreditsScrollWithTheVideoAndLeaveAtItsEnd()
    {
        Credits credits = ShowCredits();
        Transform list = (Transform)Program.Serialized(credits, "m_creditsContainer");
        Assert.Equal(new[] { "Programming", "Alex Example\nSam Sample\n\n\n", "Art", "Robin Placeholder\nKim Default\n\n\n", "Special Thanks", "Everyone who played\n\n\n" },
            list.GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal(420f, Program.Serialized(credits, "m_totalTextHeight"));
        Assert.Equal((420f + 1080 + 200) / 5, Program.Serialized(credits, "m_scrollSpeed"));
        Program.Step(60);
        // With frames of 1/60 second, the first of the 60 steps does not move the list. At 340 per
        // second, y is -1180 + 59/60 x 340, about -845.7, checked to one decimal.
        Assert.Equal(-1180 + 59f / 60 * 340, CreditsY(credits), 1);
        Program.Step(241);
        // Five seconds is 300 frames, so after 301 steps the credits are hidden and the state is
        // walking again.
        Assert.False(credits.gameObject.activeSelf);
        Assert.Equal(PCBS.GameState.WalkingState, GameController.Get().GetCurrentGameState());
    }

    // ---- calendar rules ----

    [Fact]
    public void ChangeMonthWalksToTheMonthEdgeAndStopsAtTheRangeEnds()
    {
        CareerStatus career;
        CalendarWidget widget = Calendar("2026-01-30", out career);
        // Going forward from 30 January lands on 1 February, the first day of the next month.
        // Going back lands on the previous month's last day: 31 January, then 31 December 2025.
        widget.ChangeMonth(1);
        Assert.Equal(new DateTime(2026, 2, 1), career.m_calendar.GetDate((int)Program.Serialized(widget, "m_focusDay")));
        widget.ChangeMonth(-1);
        widget.ChangeMonth(-1);
        Assert.Equal(new DateTime(2025, 12, 31), career.m_calendar.GetDate((int)Program.Serialized(widget, "m_focusDay")));

        widget.SetFocusDay((new DateTime(2000, 1, 10) - career.m_calendar.m_startDate).Days);
        // Moving before January 2000 or past December 9999 leaves the month shown unchanged.
        widget.ChangeMonth(-1);
        Assert.Equal("January 2000", widget.m_monthYear.text);
        widget.SetFocusDay((new DateTime(9999, 12, 10) - career.m_calendar.m_startDate).Days);
        widget.ChangeMonth(1);
        Assert.Equal("December 9999", widget.m_monthYear.text);
        Program.Step();
        Assert.Equal("  26o    27    28    29    30    31   1~o", Program.ShowCalendar(widget)[6]);
        Transform cells = widget.m_calendarContainer;
        // The grid's trailing cell is expected to read Saturday, January 1, 10000.
        Assert.Equal("Saturday, January 1, 10000", cells.GetChild(cells.childCount - 1).GetComponent<CalendarDay>().m_date.text);
    }

    [Fact]
    public void DayEndRefocusesOnTodayAndCalendarUpdatesRedraw()
    {
        CareerStatus career;
        CalendarWidget widget = Calendar("2026-03-31", out career);
        widget.ChangeMonth(-1);
        // Ending the day moves today from 31 March to 1 April. The widget is expected to refocus
        // on April even though it was moved back a month.
        career.EndDay();
        Program.Step();
        List<string> shown = Program.ShowCalendar(widget);
        Assert.Equal("April 2026", shown[0]);
        Assert.Equal(" 29!o   30!   31!    1@     2     3    4o", shown[2]);

        // An event added through the career is expected to show after one step, without rebuilding
        // the widget.
        career.AddCalendarEvent(new CalendarEvent { m_day = 32, m_description = "Audit", m_colour = Color.white });
        Program.Step();
        Assert.Equal("  Thursday, April 2, 2026: Audit #FFFFFF", Program.ShowCalendar(widget).Last());
    }

    [Fact]
    public void ClickedDayIsReportedOnlyWithACallback()
    {
        CareerStatus career;
        CalendarWidget widget = Calendar("2026-03-14", out career);
        Button cell = widget.m_calendarContainer.GetChild(3).GetComponent<Button>();
        // Without a callback, the day cells are not interactable.
        Assert.False(cell.interactable);

        List<int> clicked = new List<int>();
        widget.m_onClickDay = clicked.Add;
        // Setting the callback alone is not enough. FocusToday and a step redraw the cells, and
        // only then are they interactable, with child 3 reporting 3 when clicked.
        widget.FocusToday();
        Program.Step();
        cell = widget.m_calendarContainer.GetChild(3).GetComponent<Button>();
        Assert.True(cell.interactable);
        cell.onClick.Invoke();
        Assert.Equal(new[] { 3 }, clicked);
    }

    // ---- main menu rules ----

    [Fact]
    public void CareerButtonsIgnoreClicksUntilTheManagersDataIsReady()
    {
        GameObject preview;
        CareerModeButton[] b = Program.BuildMainMenu(out preview);
        GameObject managers = PCBS.Singleton<CareerModeManager>.Instance.gameObject;
        // With the managers inactive, a click is ignored and Classic shows as locked. Reactivating
        // them and stepping two frames lets the same click expand it, with only New offered since
        // there is no save.
        managers.SetActive(false);
        Program.Step(3);
        Click(b[1]);
        Assert.Equal("Classic: locked, new, options []", Program.ShowCareerButton(b[1]));
        managers.SetActive(true);
        Program.Step(2);
        Click(b[1]);
        Assert.Equal("Classic: unlocked, expanded, options [new], focus New", Program.ShowCareerButton(b[1]));
    }

    [Fact]
    public void OwnedDlcCareerExpandsAndCollapsesTheOthers()
    {
        // Owning DLC 2001 unlocks eSports, and the HardModeUnlocked preference adds the hard
        // new-game option.
        SteamManager.s_ownedDLC.Add(2001);
        PlayerPrefs.SetInt("HardModeUnlocked", 1);
        CareerModeButton[] b = Menu(out _, GameMode.FREEBUILD);
        Click(b[2]);
        Assert.Equal((int)CareerID.eSports, PCBS.Singleton<CareerModeManager>.Instance.CareerModeToLoad);
        // Expanding eSports collapses None. IT stays locked.
        Assert.Equal("None: unlocked, options []", Program.ShowCareerButton(b[0]));
        Assert.Equal("eSports: unlocked, expanded, options [new hard], focus New", Program.ShowCareerButton(b[2]));
        Assert.Equal("IT: locked, new, options []", Program.ShowCareerButton(b[3]));
        // The hard new game is expected to set the eSports DLC mode, hard mode, and eSports as the
        // last career.
        Click(b[2], "m_newGameHard");
        Assert.Equal(GameMode.DLC_ESPORTS, MainMenu.s_gameMode);
        Assert.True(MainMenu.s_hardMode);
        Assert.Equal((int)CareerID.eSports, PlayerPrefs.GetInt("LastCareerModePlayed"));
    }

    [Fact]
    public void LockedCareerOpensThePreviewAndItsNewIconStaysCleared()
    {
        PlayerPrefs.SetInt("LastCareerModePlayed", (int)CareerID.IT);
        GameObject preview;
        CareerModeButton[] b = Menu(out preview);
        // The last career played is IT, which is locked. The menu opens the preview and records
        // SeenIT as 1.
        Assert.True(preview.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SeenIT"));
        EngineLoop.Reset();
        // After the reset, SeenIT is set again. The rebuilt menu must then show IT without the new
        // icon.
        PlayerPrefs.SetInt("SeenIT", 1);
        b = Menu(out preview);
        Assert.Equal("IT: locked, options []", Program.ShowCareerButton(b[3]));
    }

    // ---- shaped hit test and credits rules ----

    [Fact]
    public void PointThatCannotReachTheButtonPlaneMisses()
    {
        // The true argument builds the button for this test; the point checked is expected to
        // miss.
        Assert.False(Program.BuildShapedButton(true).IsRaycastLocationValid(new Vector2(1000, 540), null));
    }

    [Fact]
    public void CreditsRunFourTimesFasterWhileHeldAndLeaveOnBack()
    {
        Credits credits = ShowCredits();
        Program.Hold(PCBSInput.m_action, true);
        Program.Step(30);
        // Holding action makes the credits scroll four times as fast. After 30 steps, y is -1180 +
        // 29 x 4 / 60 x 340, about -522.7.
        Assert.Equal(-1180 + 29f * 4 / 60 * 340, CreditsY(credits), 1);
        Program.Hold(PCBSInput.m_action, false);
        // Menu back while the credits run hides them at once.
        Program.Press(PCBSInput.m_menuBack);
        Assert.False(credits.gameObject.activeSelf);
    }

    [Fact]
    public void CreditsRebuildOnLanguageChange()
    {
        Credits credits = ShowCredits();
        // A one-language table supplies the credits' title and cast. Setting the language is
        // expected to rebuild the list from it.
        Resources.Register("I2Languages", new TextAsset("Key,English\nCredits/TITLE_CAST,Cast\nCredits/CAST,Pat\n"));
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
        Transform list = (Transform)Program.Serialized(credits, "m_creditsContainer");
        string[] shown = list.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        float height = (float)Program.Serialized(credits, "m_totalTextHeight");
        // The texts and height are captured first. The scene is then reset and the language set
        // again before the assertions run.
        EngineLoop.Reset();
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
        Assert.Equal(new[] { "Cast", "Pat\n\n\n" }, shown);
        // The expected height is 40 + 14 + 40 + 10 + 56 = 160 for the one rebuilt section.
        Assert.Equal(40 + 14 + 40 + 10 + 56f, height);
    }
}
