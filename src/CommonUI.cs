/*
 * Holds the in-game HUD root and publishes its sub-menus and widgets through static fields, so
 * other code reaches them without holding a reference. `Awake` fills these fields, including from
 * inactive children, so any static method called before this object wakes finds them null. Beyond
 * lookup, the class manages the centre crosshair, the row of world-interaction prompts (centred
 * horizontally, or moved under the DLC root when that DLC is active) and a gamepad back-button
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonUI : MonoBehaviour 
{
    public static CommonUI s_instance;

    [HideInInspector] public static InGameMenu inGameMenu;
    [HideInInspector] public static SaveLoadMenu saveMenu;
    [HideInInspector] public static OptionsMenu optionsMenu;
    [HideInInspector] public static PCBS.WorkshopSelectionMenu workshopSelectionMenu;
    [HideInInspector] public static KeyBindingMenu keyBindings;

    public static GameObject RotationIndicator;
    /// <summary>
    /// Inspector-assigned fields prefixed with `_` are copied into their static counterparts in
    /// `Awake`.
    /// </summary>
    public GameObject _RotationIndicator;
    public static PipeDepthHint PipeDepthHint;
    public GameObject _PipeNodePreview;
    public static GameObject PipeNodePreview;

    [HideInInspector] public static DebugMenu debugMenu;
    [HideInInspector] public static MessageBox messageBox;
    public static Button backButton;
    public Button _backButton;
    [HideInInspector] public static TutorialUI tutorialUI;
    [HideInInspector] public static InputIcon inputIcon;

    public Image crosshairTexture;

    // How far down to move the world interaction objects when in-game menu is open (to avoid overlapping fade-ins)
    public float alternativeWorldInteractionPosY = 0f;
    /// <summary>
    /// Captured from the first prompt's y in `Awake`. `MoveWorldInteractionPrompts` also treats a
    /// value of 0 as "not yet captured" for the DLC root.
    /// </summary>
    private float defaultWorldInteractionPosY = 0f;
    public static WorldInteractionInfo[] actions;
    public static Transform dlcActionRoot;
    public Transform _dlcActionRoot;
    public static MaskableGraphic dlcActionBackground;
    public MaskableGraphic _dlcActionBackground;

    private GameObject m_backIcon = null;

    /// <summary>
    /// Passes `true` so that inactive children are found too, since most menus start hidden.
    /// </summary>
    T FindUI<T>() where T : Component
    {
        return transform.GetComponentInChildren<T>(true);
    }

	void Awake () 
	{
        s_instance = this;
        GameController.Get().AddUI(gameObject);

        optionsMenu = FindUI<OptionsMenu>();
        workshopSelectionMenu = FindUI<PCBS.WorkshopSelectionMenu>();
        inGameMenu = FindUI<InGameMenu>();
        saveMenu = FindUI<SaveLoadMenu>();
        tutorialUI = FindUI<TutorialUI>();
        messageBox = FindUI<MessageBox>();
        keyBindings = FindUI<KeyBindingMenu>();
        inputIcon = FindUI<InputIcon>();

        debugMenu = FindObjectOfType<DebugMenu>();
        if (debugMenu)
            debugMenu.gameObject.SetActive(false);

        RotationIndicator = _RotationIndicator;
        if (RotationIndicator)
            RotationIndicator.AddComponent<ExcludeFromOutline>();

        backButton = _backButton;

        PipeDepthHint = FindUI<PipeDepthHint>();
        PipeNodePreview = _PipeNodePreview;
        if (PipeNodePreview)
            PipeNodePreview.SetActive(false);
        if (PipeDepthHint)
            PipeDepthHint.gameObject.SetActive(false);

        // Creates the back icon at startup to match the current input mode.
        ShowBackIcon();

        actions = GetComponentsInChildren<WorldInteractionInfo>();
        if (actions.Length > 0)
            defaultWorldInteractionPosY = (actions[0].transform as RectTransform).anchoredPosition.y;
        dlcActionRoot = _dlcActionRoot;
        dlcActionBackground = _dlcActionBackground;
        if (dlcActionBackground != null)
            dlcActionBackground.enabled = false;
    }

    public static void EnableCrosshair()
    {
        s_instance.crosshairTexture.enabled = true;
    }

    public static void DisableCrosshair()
    {
        s_instance.crosshairTexture.enabled = false;
    }

    public static void UpdateCrosshairPosition()
    {
        // Uses integer division, so on an odd width such as 1921 the crosshair sits at x 960.
        s_instance.crosshairTexture.transform.position = new Vector3(Screen.width / 2, Screen.height / 2);
    }

    /// <summary>
    /// Fills the prompt slots in order and clears any spare slots with `null`. Outside the DLC, the
    /// filled prompts are laid out as a row centred on x 0, with 40 units between them. For
    /// example, two prompts of widths 100 and 60 give a total of 200, a start x of -100 and a
    /// second prompt at -100 + 100 + 40 = 40. Under the DLC, only the background is toggled, and
    /// layout is left to the DLC root.
    /// </summary>
    public static void ShowWorldInteractionInfo(System.Collections.Generic.List<WorldInteraction> interactions)
    {
        float iconWidths = 0f;
        bool showBackground = false;
        for (int i = 0; i < actions.Length; i++)
        {
            if (interactions != null && i < interactions.Count)
            {
                actions[i].SetAction(interactions[i]);
                iconWidths += actions[i].GetWidth();
                showBackground = true;
            }
            else
            {
                actions[i].SetAction(null);
            }
        }
        if (GameController.IsElraTorDLC())
        {
            dlcActionBackground.enabled = showBackground;
        }
        else
        {
            // Line the icons up next to each other.
            if (interactions != null && interactions.Count > 0)
            {
                int iconSpacing = 40;
                float initialX = -(iconWidths + iconSpacing * (interactions.Count - 1)) * 0.5f;
                for (int i = 0; i < interactions.Count; i++)
                { 
                    RectTransform rt = actions[i].transform as RectTransform;
                    rt.anchoredPosition = rt.anchoredPosition.WithX(initialX);
                    initialX += actions[i].GetWidth() + iconSpacing;
                }
            }
        }
    }

    public static void FlushDLCActionRoot()
    {
        ElraTor.UIHelper.UpdateLayout(dlcActionRoot);
    }

    public static void MoveWorldInteractionPrompts(bool alternative)
    {
        // The DLC root's resting y is read lazily the first time prompts move while the default is
        // still 0. After that, the same value is reused for moving back.
        if (GameController.IsElraTorDLC() && s_instance.defaultWorldInteractionPosY == 0f)
            s_instance.defaultWorldInteractionPosY = (dlcActionRoot as RectTransform).anchoredPosition.y;
        float targetPosY = alternative ? s_instance.alternativeWorldInteractionPosY : s_instance.defaultWorldInteractionPosY;
        if (GameController.IsElraTorDLC())
        {
            RectTransform rt = (dlcActionRoot as RectTransform);
            rt.anchoredPosition = rt.anchoredPosition.WithY(targetPosY);
            FlushDLCActionRoot();
        }
        else
        {
            foreach (WorldInteractionInfo info in actions)
            {
                RectTransform rt = info.transform as RectTransform;
                rt.anchoredPosition = rt.anchoredPosition.WithY(targetPosY);
            }
        }
    }

    public static void HideBackIcon()
    {
        if (s_instance.m_backIcon)
            Destroy(s_instance.m_backIcon);
    }

    /// <summary>
    /// Always destroys the previous icon first, so repeated calls never stack icons. A new icon is
    /// made only in joystick mode when a back button exists, which means switching to another input
    /// mode leaves no icon.
    /// </summary>
    public static void ShowBackIcon()
    {
        HideBackIcon();

        if (backButton && PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK)
        {
            s_instance.m_backIcon = inputIcon.CreateForCurrent(PCBSInput.m_exit, backButton.transform, 0.5f);
            s_instance.m_backIcon.transform.position = backButton.transform.TransformPoint( backButton.gameObject.rectTransform().rect.GetPos(0, 0.5f) );
            inputIcon.Align(s_instance.m_backIcon, 1);
        }
    }
}
