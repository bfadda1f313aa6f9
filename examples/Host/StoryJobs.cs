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

    // The esports easy-mode options (hidden; children: the timer, postage, budget and objectives entries,
    // the ever-enabled line, the instructions), which the in-game menu opens.
    public static DifficultySettingsMenu EasyModeMenu()
    {
        GameObject panel = Inactive("Easy mode", CommonUI.s_instance.transform);
        DifficultySettingsMenu menu = Add<DifficultySettingsMenu>(panel);
        foreach (string field in new[] { "m_timerSetting", "m_postageSetting", "m_budgetSetting", "m_objectivesSetting" })
        {
            GameObject go = Child(field, panel.transform);
            DifficultySettingsEntry entry = Add<DifficultySettingsEntry>(go, e => e.m_toggle = Add<Toggle>(go));
            Serialized(entry, "m_title", Add<Text>(Child("Title", go.transform)));
            Serialized(entry, "m_description", Add<Text>(Child("Description", go.transform)));
            Serialized(menu, field, entry);
        }
        Serialized(menu, "m_everEnabledText", Add<Text>(Child("Ever enabled", panel.transform)));
        Serialized(menu, "m_additionalText", Add<Text>(Child("Instructions", panel.transform)));
        CommonUI.inGameMenu.m_dlcDifficultyOptions = panel;
        return menu;
    }

    // The story HUD's prompt panel: the phone root, then the end-phase (esports) or customise (IT) root,
    // each with a label.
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
            Serialized(prompt, root + (it && root != "m_usePhone" ? "Root" : "ButtonRoot"), go);
            Serialized(prompt, root + "LayoutGroup", Add<HorizontalLayoutGroup>(go));
            if (root == "m_endPhase")
            {
                Serialized(prompt, "m_endPhaseText", label);
            }
        }
        Activate(panel);
        return prompt;
    }

    public static OnboardingManager OnboardingPanel()
    {
        GameObject panel = UI("Onboarding", CommonUI.s_instance.transform);
        panel.SetActive(false);
        OnboardingUI ui = Add<OnboardingUI>(panel, u =>
        {
            u.m_title = Add<Text>(UI("Title", panel.transform));
            u.m_body = Add<Text>(UI("Body", panel.transform));
        });
        return Woken<OnboardingManager>("Onboarding manager", m => Serialized(m, "m_onboardingUI", ui));
    }

    static string TextOf(Transform t, int child)
    {
        return t.GetChild(child).GetComponent<Text>().text;
    }

    static void EasyMode(string[] args)
    {
        EsportsStoryDLC dlc = StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS, s => s.m_newGame = args.Contains("new"));
        EsportsStoryDLC.EsportsProgression.EasyModeSettings easy = dlc.Progression.EasyModeData;
        DifficultySettingsMenu menu = EasyModeMenu();
        MessageBox box = CommonUI.messageBox;
        GameController.Get().SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject));
        InGameMenu.OpenDLCDifficultyOptions();
        Step();
        Say(TextOf(menu.transform, 5));
        for (int i = 0; i < 4; i++)
        {
            Say(TextOf(menu.transform.GetChild(i), 0) + ": " + TextOf(menu.transform.GetChild(i), 1));
        }
        string[] toggles = { "timer", "postage", "budget", "objectives" };
        foreach (string arg in args.Where(a => a != "new"))
        {
            Toggle toggle = Array.IndexOf(toggles, arg) < 0 ? null : menu.transform.GetChild(Array.IndexOf(toggles, arg)).GetComponent<Toggle>();
            if (toggle && toggle.interactable)
            {
                toggle.isOn = !toggle.isOn;
            }
            else if (arg == "continue")
            {
                menu.OnContinuePressed();
            }
            else if (arg == "yes")
            {
                box.m_yes.onClick.Invoke();
            }
            Step();
            Say(string.Format("> {0}\n  timer {1}, postage {2}, budget {3}{4}, objectives {5}; cash {6}", arg, easy.FreezeTimers, easy.FreePostage,
                easy.ExtraBudget, easy.BudgetLocked ? " (locked)" : "", easy.ShowHiddenObjectives, CareerStatus.Get().GetCash()));
            Say(string.Format("  no-cheats achievement {0}; state {1}; in-game menu {2}", easy.IsNoCheatsAchievementDisabled ? "off" : "on",
                GameController.Get().GetCurrentGameState(), Shown(CommonUI.inGameMenu.gameObject)));
            if (menu.gameObject.activeSelf)
            {
                Say("  easy mode: " + TextOf(menu.transform, 4));
            }
            if (box.gameObject.activeSelf)
            {
                Say("  pop-up: " + box.m_title.text + " / " + box.m_body.text);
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
        foreach (string step in new[] { "", it ? "customisation unlocked" : null, args.Contains("joystick") ? "joystick" : null }.Where(s => s != null))
        {
            if (step == "joystick")
            {
                PCBSInput.m_inputMode = PCBSInput.Mode.JOYSTICK;
            }
            else if (it)
            {
                SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.m_customisationUnlocked = step != "";
            }
            Step();
            Say((step == "" ? "" : "> " + step + "\n") + "root x " + prompt.gameObject.rectTransform().anchoredPosition.x);
            foreach (HorizontalLayoutGroup root in prompt.GetComponentsInChildren<HorizontalLayoutGroup>(true))
            {
                Transform icon = root.transform.GetChild(0);
                Say(string.Format("  {0} {1}: {2} [{3}] scale {4}, spacing {5} {6}", root.name, Shown(root.gameObject), icon.name,
                    TextOf(root.transform, 0), icon.localScale.x, root.spacing, TextOf(root.transform, 1)));
            }
        }
    }

    static void Timer(string[] args)
    {
        // The scene's timer, awake before the story has woken and handed itself to it.
        GameObject ui = null, frozen = null;
        Text time = null;
        EsportsStoryDLC dlc = StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS, s =>
        {
            GameObject panel = Inactive("Job timer", CommonUI.s_instance.transform);
            JobTimer timer = s.m_jobTimer = Add<JobTimer>(panel);
            ui = Child("Timer", panel.transform);
            frozen = Child("Frozen", ui.transform);
            time = Add<Text>(Child("Time", ui.transform));
            Serialized(timer, "m_uiRoot", ui);
            Serialized(timer, "m_timerText", time);
            Serialized(timer, "m_normalRoot", Child("Normal", ui.transform));
            Serialized(timer, "m_frozenRoot", frozen);
            Activate(panel);
        });
        dlc.Progression.EasyModeData.FreezeTimers = args.Contains("frozen");
        dlc.Progression.StartPhase(float.Parse(args[0], CultureInfo.InvariantCulture));
        for (int second = 0; second <= 3; second++)
        {
            Step(second == 0 ? 1 : 60);
            Say(string.Format("frame {0}: timer {1} {2}, {3} look", Time.frameCount, Shown(ui), time.text, frozen.activeSelf ? "frozen" : "normal"));
        }
    }

    static void Likes(string[] args)
    {
        EsportsStoryDLC dlc = StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS, s => s.m_audio.m_newLike = Clip("NewLike"));
        EsportsStoryDLC.EsportsProgression.EasyModeSettings easy = dlc.Progression.EasyModeData;
        easy.m_phoneMuted = args.Contains("muted");
        easy.ExtraBudget = args.Contains("budget");
        dlc.StoryScheduler.BudgetCheatChanged();
        CareerStatus.Get().AddCash(int.Parse(args[0], CultureInfo.InvariantCulture));
        GameObject panel = Inactive("Likes and money", CommonUI.s_instance.transform), easyRoot = Child("Easy budget", panel.transform);
        LikesAndMoney hud = Add<LikesAndMoney>(panel);
        Text cash = Add<Text>(Child("Cash", panel.transform)), likes = Add<Text>(Child("Likes", panel.transform));
        Animator animator = Add<Animator>(panel);
        Serialized(hud, "m_cash", cash);
        Serialized(hud, "m_likes", likes);
        Serialized(hud, "m_likeAnimator", animator);
        Serialized(hud, "m_normalRoot", Child("Normal", panel.transform));
        Serialized(hud, "m_easyRoot", easyRoot);
        Activate(panel);
        foreach (string arg in args.Skip(1).Where(a => a != "muted" && a != "budget"))
        {
            dlc.Progression.LeagueLikes = int.Parse(arg, CultureInfo.InvariantCulture);
            int sounds = SoundPlayer.Get().m_sounds.Count;
            Step();
            Say(string.Format("frame {0}: cash {1}, likes {2}, animations {3}, sounds {4}; {5} panel", Time.frameCount, cash.text, likes.text,
                animator.m_triggers.Count, SoundPlayer.Get().m_sounds.Count - sounds, easyRoot.activeSelf ? "easy budget" : "normal"));
            Step(30);
        }
    }

    static void Onboarding(string[] args)
    {
        bool it = args[0] == "it";
        OnboardingManager manager = null;
        if (it)
        {
            StoryScene<ITSupportStoryDLC>(GameMode.DLC_ITSUPPORT, s => s.m_onboardingManager = manager = OnboardingPanel());
            // IT support's own easy-mode options are not in this project: the menu opens a plain panel.
            CommonUI.inGameMenu.m_dlcDifficultyOptions = Inactive("IT options", CommonUI.s_instance.transform);
        }
        else
        {
            StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS, s =>
            {
                s.m_onboardingManager = manager = OnboardingPanel();
                s.Progression.EasyModeData.HasShownIntroPopUp = true;
            });
        }
        OnboardingUI ui = CommonUI.s_instance.GetComponentInChildren<OnboardingUI>(true);
        foreach (string arg in new[] { "" }.Concat(args.Skip(1)))
        {
            if (arg == "dismiss" && ui.gameObject.activeSelf)
            {
                ui.Dismiss();
            }
            else if (arg == "back")
            {
                Press(PCBSInput.m_exit);
            }
            else if (arg == "yes" || arg == "no")
            {
                (arg == "yes" ? CommonUI.messageBox.m_yes : CommonUI.messageBox.m_no).onClick.Invoke();
            }
            else if (arg.StartsWith("TUTORIAL"))
            {
                manager.TriggerMessage(Enum.Parse<OnboardingManager.OnboardingMessages>(arg));
            }
            Step();
            if (arg != "")
            {
                Say("> " + arg);
            }
            if (ui.gameObject.activeSelf)
            {
                string icons = string.Join(", ", ui.m_body.GetComponentsInChildren<Text>().Skip(1).Select(t => t.text));
                Say("  pop-up: " + ui.m_title.text + " / " + ui.m_body.text + (icons == "" ? "" : " icons: " + icons));
            }
            if (CommonUI.messageBox.gameObject.activeSelf)
            {
                Say("  box: " + CommonUI.messageBox.m_title.text + " / " + CommonUI.messageBox.m_body.text);
            }
            Func<OnboardingManager.OnboardingMessages, bool> seen = m => it
                ? SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.GetOnboardingData().HasOnboardingMessageBeenSeen(m)
                : SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.HasOnboardingMessageBeenSeen(m);
            Say("  state " + GameController.Get().GetCurrentGameState() + "; cash " + CareerStatus.Get().GetCash() + "; seen: "
                + string.Join(" ", Enum.GetValues<OnboardingManager.OnboardingMessages>().Where(seen)));
            if (it)
            {
                ITSupportProgression progression = SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression;
                Say(string.Format("  cash injection {0}, legacy tutorial {1}; inbox: {2}", progression.EasyModeData.CashInjection,
                    progression.EasyModeData.ShowLegacyTutorial, string.Join(", ", progression.m_inbox.Select(e => ("Email/" + e + "_SUBJECT").Localized()))));
            }
        }
    }
}
