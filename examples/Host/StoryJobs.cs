/*
 * Host jobs of the DLC stories (easy-mode, prompts, timer, likes, onboarding) and their scene helpers.
 * The story careers stay locked (the Steam stand-in owns no DLC), so StoryScene builds a story scene
 * directly, as the DLC's scene load does: the workshop scene in the story's mode, the story object and the
 * career.
 */
using System;
using System.Globalization;
using System.Linq;
using ElraTor;
using PCBS;
using UnityEngine;
using UnityEngine.UI;

static partial class Program
{
    // A state that reports the arena match (the arena's own state is outside this project).
    public class ArenaState : State
    {
        public override GameState GetState()
        {
            return GameState.DLC_ArenaState;
        }
    }

    // The story scene: WorkshopScene in the story's mode, then the story object (fields set) and the career.
    public static T StoryScene<T>(GameMode mode, Action<T> set = null) where T : Component
    {
        PCBSInput.m_inputMode = PCBSInput.Mode.KEYBOARD;
        WorkshopScene(mode);
        GameObject story = Inactive("Story");
        Add<CareerStatus>(story);
        T dlc = Add<T>(story, set);
        Activate(story);
        return dlc;
    }

    // The esports easy-mode options panel (hidden) with its four entries, opened by the in-game menu.
    public static DifficultySettingsMenu EasyModeMenu()
    {
        GameObject panel = Inactive("Easy mode", CommonUI.s_instance.transform);
        DifficultySettingsMenu menu = Add<DifficultySettingsMenu>(panel);
        foreach (string field in new[] { "m_timerSetting", "m_postageSetting", "m_budgetSetting", "m_objectivesSetting" })
        {
            GameObject go = Child(field.Substring(2), panel.transform);
            DifficultySettingsEntry entry = Add<DifficultySettingsEntry>(go, e => e.m_toggle = Add<Toggle>(go));
            Serialized(entry, "m_title", Add<Text>(Child("Title", go.transform)));
            Serialized(entry, "m_description", Add<Text>(Child("Description", go.transform)));
            Serialized(menu, field, entry);
        }
        Serialized(menu, "m_everEnabledText", Add<Text>(Child("Ever enabled", panel.transform)));
        Serialized(menu, "m_additionalText", Add<Text>(Child("Instructions", panel.transform)));
        CommonUI.inGameMenu.m_dlcDifficultyOptions = menu;
        return menu;
    }

    // The story HUD's prompt panel: the phone root, and the end-phase (esports) or customise (IT) root.
    public static EndPhaseButtonPrompt PromptPanel(bool it)
    {
        GameObject panel = Inactive("Story prompts", CommonUI.s_instance.transform);
        EndPhaseButtonPrompt prompt = Add<EndPhaseButtonPrompt>(panel);
        Serialized(prompt, "m_rootTransform", panel.AddComponent<RectTransform>());
        Serialized(prompt, "m_joypadButtonLayoutSpacing", 100f);
        foreach (string root in new[] { "m_usePhone", it ? "m_toggleCustomise" : "m_endPhase" })
        {
            GameObject go = UI(root.Substring(2), panel.transform);
            Text label = Add<Text>(UI("Label", go.transform));
            Serialized(prompt, root + (root == "m_toggleCustomise" ? "Root" : "ButtonRoot"), go);
            Serialized(prompt, root + "LayoutGroup", Add<HorizontalLayoutGroup>(go));
            if (root == "m_endPhase")
            {
                Serialized(prompt, "m_endPhaseText", label);
            }
        }
        Activate(panel);
        return prompt;
    }

    // The phase timer panel of the esports HUD, with its normal and frozen looks.
    public static JobTimer TimerPanel(EsportsStoryDLC dlc)
    {
        GameObject panel = Inactive("Job timer", CommonUI.s_instance.transform);
        JobTimer timer = Add<JobTimer>(panel, t => t.Initialise(dlc));
        GameObject ui = Child("Timer", panel.transform);
        Serialized(timer, "m_uiRoot", ui);
        Serialized(timer, "m_timerText", Add<Text>(Child("Time", ui.transform)));
        Serialized(timer, "m_normalRoot", Child("Normal", ui.transform));
        Serialized(timer, "m_frozenRoot", Child("Frozen", ui.transform));
        Activate(panel);
        return timer;
    }

    // The esports HUD's cash and likes counters, the likes animator and the normal and easy-budget panels.
    public static LikesAndMoney LikesPanel()
    {
        GameObject panel = Inactive("Likes and money", CommonUI.s_instance.transform);
        LikesAndMoney hud = Add<LikesAndMoney>(panel);
        Serialized(hud, "m_cash", Add<Text>(Child("Cash", panel.transform)));
        Serialized(hud, "m_likes", Add<Text>(Child("Likes", panel.transform)));
        Serialized(hud, "m_likeAnimator", Add<Animator>(panel));
        Serialized(hud, "m_normalRoot", Child("Normal", panel.transform));
        Serialized(hud, "m_easyRoot", Child("Easy budget", panel.transform));
        Activate(panel);
        return hud;
    }

    // The onboarding manager and its pop-up panel (hidden until a message shows).
    public static OnboardingManager OnboardingPanel()
    {
        GameObject panel = UI("Onboarding", CommonUI.s_instance.transform);
        panel.SetActive(false);
        OnboardingUI ui = Add<OnboardingUI>(panel, u =>
        {
            u.m_title = Add<Text>(UI("Title", panel.transform));
            u.m_body = Add<Text>(UI("Body", panel.transform));
        });
        GameObject go = Inactive("Onboarding manager");
        OnboardingManager manager = Add<OnboardingManager>(go);
        Serialized(manager, "m_onboardingUI", ui);
        Activate(go);
        return manager;
    }

    static string Shown(GameObject go)
    {
        return go.activeSelf ? "shown" : "hidden";
    }

    static Transform Named(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == name)
            {
                return parent.GetChild(i);
            }
        }
        return null;
    }

    static string TextOf(Transform t)
    {
        return t.GetComponent<Text>().text;
    }

    static void EasyMode(string[] args)
    {
        EsportsStoryDLC dlc = StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS, s => s.m_newGame = args.Contains("new"));
        DifficultySettingsMenu menu = EasyModeMenu();
        EsportsStoryDLC.EsportsProgression.EasyModeSettings easy = dlc.Progression.EasyModeData;
        GameController.Get().SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject));
        InGameMenu.OpenDLCDifficultyOptions();
        Step();
        Say(TextOf(Named(menu.transform, "Instructions")));
        foreach (DifficultySettingsEntry entry in menu.GetComponentsInChildren<DifficultySettingsEntry>())
        {
            Say(TextOf(Named(entry.transform, "Title")) + ": " + TextOf(Named(entry.transform, "Description")));
        }
        foreach (string arg in args.Where(a => a != "new"))
        {
            if (arg == "continue")
            {
                menu.OnContinuePressed();
            }
            else if (arg == "yes")
            {
                CommonUI.messageBox.m_yes.onClick.Invoke();
            }
            else
            {
                Toggle toggle = Named(menu.transform, arg + "Setting").GetComponent<Toggle>();
                if (toggle.interactable)
                {
                    toggle.isOn = !toggle.isOn;
                }
            }
            Step();
            Say("> " + arg);
            Say(string.Format("  timer {0}, postage {1}, budget {2}{3}, objectives {4}; cash {5}", easy.FreezeTimers, easy.FreePostage,
                easy.ExtraBudget, easy.BudgetLocked ? " (locked)" : "", easy.ShowHiddenObjectives, CareerStatus.Get().GetCash()));
            Say("  no-cheats achievement " + (easy.IsNoCheatsAchievementDisabled ? "off" : "on") + "; state " + GameController.Get().GetCurrentGameState()
                + "; in-game menu " + Shown(CommonUI.inGameMenu.gameObject));
            if (menu.gameObject.activeSelf)
            {
                Say("  easy mode: " + TextOf(Named(menu.transform, "Ever enabled")));
            }
            if (CommonUI.messageBox.gameObject.activeSelf)
            {
                Say("  pop-up: " + CommonUI.messageBox.m_title.text + " / " + CommonUI.messageBox.m_body.text);
            }
        }
        Say("intro pop-up shown " + easy.HasShownIntroPopUp + ", final pop-up shown " + easy.EverShownNewGameFinalPopUp);
    }

    static void Prompts(string[] args)
    {
        bool it = args.Contains("it");
        if (it)
        {
            StoryScene<ITSupportStoryDLC>(GameMode.DLC_ITSUPPORT);
        }
        else
        {
            StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS, s => s.m_scene = args.Contains("arena") ? EsportsStoryDLC.Scene.ARENA : EsportsStoryDLC.Scene.WORKSHOP);
        }
        EndPhaseButtonPrompt prompt = PromptPanel(it);
        Step();
        ReportPrompts(prompt);
        if (it)
        {
            SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.m_customisationUnlocked = true;
            Step();
            Say("> customisation unlocked");
            ReportPrompts(prompt);
        }
        if (args.Contains("joystick"))
        {
            PCBSInput.m_inputMode = PCBSInput.Mode.JOYSTICK;
            Step();
            Say("> joystick");
            ReportPrompts(prompt);
        }
    }

    static void ReportPrompts(EndPhaseButtonPrompt prompt)
    {
        Say("root x " + prompt.gameObject.rectTransform().anchoredPosition.x);
        foreach (HorizontalLayoutGroup root in prompt.GetComponentsInChildren<HorizontalLayoutGroup>(true))
        {
            Transform icon = root.transform.GetChild(0);
            Say(string.Format("  {0} {1}: {2} [{3}] scale {4}, spacing {5} {6}", root.name, Shown(root.gameObject), icon.name,
                TextOf(icon), icon.localScale.x, root.spacing, TextOf(root.transform.GetChild(1))));
        }
    }

    static void Timer(string[] args)
    {
        EsportsStoryDLC dlc = StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS);
        dlc.Progression.EasyModeData.FreezeTimers = args.Contains("frozen");
        JobTimer timer = TimerPanel(dlc);
        dlc.Progression.StartPhase(float.Parse(args[0], CultureInfo.InvariantCulture));
        Transform ui = Named(timer.transform, "Timer");
        for (int second = 0; second <= 3; second++)
        {
            Step(second == 0 ? 1 : 60);
            Say(string.Format("frame {0}: timer {1} {2}, {3} look", Time.frameCount, Shown(ui.gameObject), TextOf(Named(ui, "Time")),
                Named(ui, "Frozen").gameObject.activeSelf ? "frozen" : "normal"));
        }
    }

    static void Likes(string[] args)
    {
        EsportsStoryDLC dlc = StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS, s => s.m_audio.m_newLike = new AudioClip { name = "NewLike" });
        EsportsStoryDLC.EsportsProgression.EasyModeSettings easy = dlc.Progression.EasyModeData;
        easy.m_phoneMuted = args.Contains("muted");
        easy.ExtraBudget = args.Contains("budget");
        dlc.StoryScheduler.BudgetCheatChanged();
        CareerStatus.Get().AddCash(int.Parse(args[0], CultureInfo.InvariantCulture));
        LikesAndMoney hud = LikesPanel();
        Animator animator = hud.GetComponent<Animator>();
        foreach (string likes in args.Skip(1).Where(a => a != "muted" && a != "budget"))
        {
            dlc.Progression.LeagueLikes = int.Parse(likes, CultureInfo.InvariantCulture);
            int sounds = SoundPlayer.Get().m_sounds.Count;
            Step();
            Say(string.Format("frame {0}: cash {1}, likes {2}, animations {3}, sounds {4}; {5} panel", Time.frameCount, TextOf(Named(hud.transform, "Cash")),
                TextOf(Named(hud.transform, "Likes")), animator.m_triggers.Count, SoundPlayer.Get().m_sounds.Count - sounds,
                Named(hud.transform, "Easy budget").gameObject.activeSelf ? "easy budget" : "normal"));
            Step(30);
        }
    }

    static void Onboarding(string[] args)
    {
        bool it = args[0] == "it";
        OnboardingManager manager;
        OnboardingUI ui;
        if (it)
        {
            manager = OnboardingPanel();
            StoryScene<ITSupportStoryDLC>(GameMode.DLC_ITSUPPORT, s => s.m_onboardingManager = manager);
            // IT support has no easy-mode options panel here: the one the menu opens stays asleep.
            EasyModeMenu().transform.SetParent(Inactive("IT options").transform);
        }
        else
        {
            StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS);
            manager = OnboardingPanel();
            EsportsStoryDLC dlc = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            dlc.Progression.EasyModeData.HasShownIntroPopUp = true;
            dlc.m_onboardingManager = manager;
        }
        ui = CommonUI.s_instance.GetComponentInChildren<OnboardingUI>(true);
        Step();
        ReportOnboarding(ui, it);
        foreach (string arg in args.Skip(1))
        {
            if (arg == "dismiss")
            {
                ui.Dismiss();
            }
            else if (arg == "yes" || arg == "no")
            {
                (arg == "yes" ? CommonUI.messageBox.m_yes : CommonUI.messageBox.m_no).onClick.Invoke();
            }
            else
            {
                manager.TriggerMessage((OnboardingManager.OnboardingMessages)Enum.Parse(typeof(OnboardingManager.OnboardingMessages), arg));
            }
            Step();
            Say("> " + arg);
            ReportOnboarding(ui, it);
        }
    }

    static void ReportOnboarding(OnboardingUI ui, bool it)
    {
        if (ui.gameObject.activeSelf)
        {
            Transform icons = ui.m_body.transform.childCount > 0 ? ui.m_body.transform.GetChild(0) : null;
            Say("  pop-up: " + ui.m_title.text + " / " + ui.m_body.text
                + (icons ? " icons: " + string.Join(", ", Enumerable.Range(0, icons.childCount).Select(i => TextOf(icons.GetChild(i)))) : ""));
        }
        if (CommonUI.messageBox.gameObject.activeSelf)
        {
            Say("  box: " + CommonUI.messageBox.m_title.text + " / " + CommonUI.messageBox.m_body.text);
        }
        string seen = "";
        foreach (OnboardingManager.OnboardingMessages message in Enum.GetValues(typeof(OnboardingManager.OnboardingMessages)))
        {
            if (it ? SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.GetOnboardingData().HasOnboardingMessageBeenSeen(message)
                : SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.HasOnboardingMessageBeenSeen(message))
            {
                seen += " " + message;
            }
        }
        Say("  state " + GameController.Get().GetCurrentGameState() + "; cash " + CareerStatus.Get().GetCash() + "; seen:" + seen);
        if (it)
        {
            ITSupportEasyModeSettings easy = SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.EasyModeData;
            Say("  cash injection " + easy.CashInjection + ", legacy tutorial " + easy.ShowLegacyTutorial);
        }
    }
}
