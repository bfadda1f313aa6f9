/*
 * Drives one career-mode button on the main menu, mapping its `CareerID` to a `GameMode` in
 * `Awake` and wiring its click handlers only after the career and workshop data report ready. An
 * unlocked button expands an options panel (continue, load, new, hard), while a locked button
 * opens the career preview instead. All buttons share one static collapse event, so expanding one
 * collapses every button with a different game mode. `PlayerPrefs` holds a per-button "ever seen"
 * flag for the new icon and the last career played, which reopens that button automatically.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PCBS;

public class CareerModeButton : MonoBehaviour
{
    /// <summary>
    /// Raised by whichever button expands, carrying its own game mode so that listeners can tell
    /// the sender from the rest.
    /// </summary>
    private delegate void CollapseCareerOptionsAction(GameMode current);
    /// <summary>
    /// This event is static, so every live `CareerModeButton` is subscribed to it. Each one removes
    /// itself in `OnDestroy` so that destroyed buttons are not called.
    /// </summary>
    private static event CollapseCareerOptionsAction CollapseOtherCareerOptions;

    [SerializeField]
    private CareerID            m_id;
    [SerializeField]
    private Button              m_career;
    [SerializeField]
    private GameObject          m_optionsParent;
    [SerializeField]
    private GameObject          m_continueOptions;
    [SerializeField]
    private Image               m_lock;
    [SerializeField]
    private Transform           m_newIcon;
    [SerializeField]
    private string              m_everSeenPlayerPrefsKey;

    [Header("Buttons")]
    [SerializeField]
    private Button              m_continue;
    [SerializeField]
    private Button              m_loadGame;
    [SerializeField]
    private Button              m_newGame;
    [SerializeField]
    private Button              m_newGameHard;

    private CareerModeManager   m_careerManager;
    private MainMenu            m_mainMenu;
    /// <summary>
    /// Set in `Awake`, which runs before `OnEnable`, so the save filter in `OnEnable` already sees
    /// the right mode. An unmapped `CareerID` leaves it at the enum default.
    /// </summary>
    private GameMode            m_gameMode;
    private MenuContextManager  m_contextManager;

    private void Awake()
	{
        switch (m_id)
        {
            case CareerID.None:
                m_gameMode = GameMode.FREEBUILD;
                break;
            case CareerID.Classic:
                m_gameMode = GameMode.CAREER;
                break;
            case CareerID.eSports:
                m_gameMode = GameMode.DLC_ESPORTS;
                break;
            case CareerID.IT:
                m_gameMode = GameMode.DLC_ITSUPPORT;
                break;
        }
    }

	/// <summary>
	/// Polls once per frame until both data sets are ready. No listener or subscription exists
	/// before then, so clicks during the wait do nothing.
	/// </summary>
	IEnumerator Start()
	{
		while (!Singleton<CareerModeManager>.Instance.DlcDataReady || !Singleton<WorkshopManager>.Instance.WorkshopDataReady)
		{
			yield return null;
		}
		CollapseOtherCareerOptions += OnCollapse;
        m_careerManager = Singleton<CareerModeManager>.Instance;
        m_mainMenu = GetComponentInParent<MainMenu>();
        m_contextManager = GetComponentInParent<MenuContextManager>();

        // The icon counts as new only when a key is set and no 1 has been stored under it.
        // `RemoveNewIcon` stores that 1.
        bool isNew = !string.IsNullOrEmpty(m_everSeenPlayerPrefsKey) && PlayerPrefs.GetInt(m_everSeenPlayerPrefsKey, 0) == 0;
        if (m_newIcon != null) m_newIcon.gameObject.SetActive(isNew);

        // The free-build button (`None`) is always unlocked, and the others need a valid DLC. A
        // missing manager takes the locked branch.
        if (m_careerManager && (m_id == CareerID.None || m_careerManager.IsCareerDLCValid(m_id)))
        {
            m_career.onClick.AddListener(() => OnClick(true));
            InitButtons();
            SetLocked(false);
        }
        else 
        {
            m_career.onClick.AddListener(() => ShowCareerPreview());
            SetLocked(true);
        }

        // Reopens the most recently played career by firing its own click listener. This runs the
        // unlocked expand path or the locked preview path, whichever was wired above.
        int mode = PlayerPrefs.GetInt("LastCareerModePlayed");
        if (mode == (int)m_id)
        {
            m_career.onClick.Invoke();
        }
    }

    private void InitButtons()
    {
        if (m_continue)
        {
            m_continue.onClick.AddListener(() => ContinueGame());
        }
        if (m_loadGame)
        {
            m_loadGame.onClick.AddListener(() => ShowLoadMenu());
        }
        if (m_newGame)
        {
            m_newGame.onClick.AddListener(() => PlayNewGame(false));
        }
        if (m_newGameHard)
        {
            // The hard button is hidden unless `Achievements` reports hard mode unlocked. The
            // listener is attached either way.
            m_newGameHard.gameObject.SetActive(Achievements.IsHardModeUnlocked());
            m_newGameHard.onClick.AddListener(() => PlayNewGame(true));
        }
    }

    private void SetLocked(bool value)
    {
        if (m_lock) m_lock.gameObject.SetActive(value);
    }

    /// <summary>
    /// When `active` is true, the career button is disabled while its options show, so a second
    /// click does nothing until another button collapses it through `OnCollapse`. The first option
    /// that is active and interactable gets focus, in the order continue, load, new, hard, which
    /// gives gamepad navigation a starting point.
    /// </summary>
    void OnClick(bool active)
    {
        m_career.interactable = !active;

        SetContext(active);
        ShowOptions(active);
        RemoveNewIcon();

        if (active)
        {
            if (m_continue != null && m_continue.gameObject.activeInHierarchy && m_continue.interactable)
            {
                StartCoroutine(CoSelectObjectWithDelay(m_continue.gameObject));
            }
            else if (m_loadGame != null && m_loadGame.gameObject.activeInHierarchy && m_loadGame.interactable)
            {
                StartCoroutine(CoSelectObjectWithDelay(m_loadGame.gameObject));
            }
            else if (m_newGame != null && m_newGame.gameObject.activeInHierarchy && m_newGame.interactable)
            {
                StartCoroutine(CoSelectObjectWithDelay(m_newGame.gameObject));
            }
            else if (m_newGameHard != null && m_newGameHard.gameObject.activeInHierarchy && m_newGameHard.interactable)
            {
                StartCoroutine(CoSelectObjectWithDelay(m_newGameHard.gameObject));
            }
        }

        // Broadcast last, after this button's own panel is set. Because this button's mode equals
        // the mode it sends, its own `OnCollapse` ignores it.
        if (CollapseOtherCareerOptions != null)
        {
            CollapseOtherCareerOptions(m_gameMode);
        }
    }

    void OnCollapse(GameMode mode)
    {
        if (mode != m_gameMode)
        {
            m_career.interactable = true;
            ShowOptions(false);
        }
    }

    /// <summary>
    /// Waits one frame before setting focus, so selection happens outside the click handler that
    /// triggered it.
    /// </summary>
    IEnumerator CoSelectObjectWithDelay(GameObject gameObjectToSelect)
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(gameObjectToSelect);
    }

    void SetContext(bool active)
    {
        if (m_contextManager)
        {
            m_contextManager.SetContext(m_id);
        }
        else
        {
            Debug.LogWarning("CareerModeButton: Background Manager is missing! Could not apply the background.");
        }
    }

    void ShowOptions(bool active)
    {
        if (active)
        {
            Singleton<CareerModeManager>.Instance.CareerModeToLoad = (int)m_id;
        }
        m_optionsParent.SetActive(active);
    }

    void ShowCareerPreview()
    {
        RemoveNewIcon();
        Singleton<CareerModeManager>.Instance.CareerModeToLoad = (int)m_id;
        Singleton<CareerModeManager>.Instance.ShowCareerPreview(true);
    }

    /// <summary>
    /// Runs on every enable, and hides the continue/load group when no save game has this mode. It
    /// never turns the group back on.
    /// </summary>
    void OnEnable()
    {
        IEnumerable<SaveLoadSystem.SaveGameInfo> saves = SaveLoadSystem.GetSaveGames();
        if (!saves.Any(x => x.m_header.m_gameMode == m_gameMode))
        {
            m_continueOptions.SetActive(false);
        }
    }

    /// <summary>
    /// Free build goes through `PlayFree` without loading any career data. Other modes load their
    /// career data before the main menu starts the game.
    /// </summary>
    public void PlayNewGame(bool hardmode)
    {
        if (m_gameMode == GameMode.FREEBUILD)
        {
            m_mainMenu.PlayFree();
        }
        else
        {
            Singleton<CareerModeManager>.Instance.LoadCareerMode(m_id);
            m_mainMenu.PlayCareer(m_gameMode,hardmode);
        }
    }

    public void ContinueGame()
    {
        Singleton<CareerModeManager>.Instance.LoadCareerMode(m_id);
        m_mainMenu.ContinueCareer(m_gameMode);
    }

    public void ShowLoadMenu()
    {
        Singleton<CareerModeManager>.Instance.LoadCareerMode(m_id);
        m_mainMenu.ShowLoadMenu(m_gameMode);
    }

    private void RemoveNewIcon()
    {
        if (!string.IsNullOrEmpty(m_everSeenPlayerPrefsKey))
        {
            PlayerPrefs.SetInt(m_everSeenPlayerPrefsKey, 1);
        }
        if (m_newIcon != null) m_newIcon.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        CollapseOtherCareerOptions -= OnCollapse;
    }
}
