/*
 * Tests of the DLC story jobs (easy-mode settings, button prompts, phase timer, likes and money,
 * onboarding pop-ups), each run through the host in a story scene built directly (the careers stay
 * locked); then the rules they rest on, grouped by job.
 */
using System;
using System.Reflection;
using ElraTor;
using PCBS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HostOutput;

/// <summary>
/// Most tests here run the host through HostOutput.Run and match its printed lines. The rest build
/// a scene with Esports, open menus with EasyMode or Onboarding, drive frames with Program.Step and
/// read pop-ups through PopUp.
/// </summary>
public class StoryTests
{
    // The arena match's state (the arena's own state is outside this project).
    class ArenaState : State
    {
        /// <summary>
        /// Reports the arena match state, which the end-phase prompt and onboarding tests switch to
        /// through GameController.SetCurrentState.
        /// </summary>
        public override GameState GetState()
        {
            return GameState.DLC_ArenaState;
        }
    }

    /// <summary>
    /// Resets the engine loop before building the story scene, so each call starts empty. The
    /// chosen scene is passed in a callback that sets m_scene on the story; it defaults to the
    /// workshop.
    /// </summary>
    static EsportsStoryDLC Esports(EsportsStoryDLC.Scene scene = EsportsStoryDLC.Scene.WORKSHOP)
    {
        EngineLoop.Reset();
        return Program.StoryScene<EsportsStoryDLC>(GameMode.DLC_ESPORTS, s => s.m_scene = scene);
    }

    static DifficultySettingsMenu EasyMode()
    {
        // The menu is built first and then opened through the in-game menu.
        DifficultySettingsMenu menu = Program.EasyModeMenu();
        InGameMenu.OpenDLCDifficultyOptions();
        return menu;
    }

    static OnboardingManager Onboarding(EsportsStoryDLC dlc)
    {
        // Builds the easy-mode menu, which a new esports game opens before any pop-up. One Step
        // then lets the onboarding manager run its first frame.
        Program.EasyModeMenu();
        dlc.m_onboardingManager = Program.OnboardingPanel();
        Program.Step();
        return dlc.m_onboardingManager;
    }

    static OnboardingUI PopUp()
    {
        // The search includes inactive children, so a hidden pop-up is still found and then
        // reported as null.
        OnboardingUI ui = CommonUI.s_instance.GetComponentInChildren<OnboardingUI>(true);
        return ui.gameObject.activeSelf ? ui : null;
    }

    [Fact]
    public void EasyModeOnNewGameShowsFinalPopUpWhoseYesClosesTwice()
    {
        // Commands run in order: new game, timer toggled on, continue, then yes to the final
        // pop-up.
        string output = Run("easy-mode", "new", "timer", "continue", "yes");
        Assert.Contains("Freeze timers: Phase timers do not count down.", output);
        Assert.Contains("> timer\n  timer True, postage False, budget False, objectives False", output);
        Assert.Contains("easy mode: Easy mode used in this game: No", output);
        // On a new game, continue keeps the game in UI with the no-cheats achievement still on and
        // shows the final pop-up. The yes answer then disables the achievement and returns to
        // walking.
        Assert.Contains("> continue\n  timer True, postage False, budget False, objectives False; cash 0\n  no-cheats achievement on; state UI; in-game menu hidden\n  pop-up: Check your email", output);
        Assert.Contains("> yes\n  timer True, postage False, budget False, objectives False; cash 0\n  no-cheats achievement off; state WalkingState; in-game menu hidden", output);
        Assert.Contains("intro pop-up shown True, final pop-up shown True", output);
    }

    [Fact]
    public void PromptsShowArenaIconsAndRebuildForJoystick()
    {
        // The arena's prompt row uses keyboard icons at scale 3 and spacing 75 with its root at x
        // 500. After switching to joystick it is rebuilt at scale 4, spacing 100 and x 700.
        string output = Run("prompts", "esports", "arena", "joystick");
        Assert.Contains("root x 500\n  usePhone shown: InputIcon USE_PHONE [Tab] scale 3, spacing 75 \n  endPhase shown: InputIcon END_PHASE [Return] scale 3, spacing 75 End Phase", output);
        Assert.Contains("root x 700\n  usePhone shown: InputIcon USE_PHONE [JoystickButton3] scale 4, spacing 100 \n  endPhase shown: InputIcon END_PHASE [JoystickButton2] scale 4", output);
    }

    [Fact]
    public void TimerShowsPhaseCountdown()
    {
        string output = Run("timer", "90");
        // The readings fit 60 frames a second with the seconds rounded down: 90 − 61/60 ≈ 88.98
        // shows as 1:28, and 90 − 181/60 ≈ 86.98 as 1:26.
        Assert.Contains("frame 61: timer shown 1:28, normal look", output);
        Assert.Contains("frame 181: timer shown 1:26, normal look", output);
    }

    [Fact]
    public void LikesAndMoneyShowCountersAndCelebrateRise()
    {
        // Likes rise from 3 to 5 between frame 1 and frame 32, which adds one animation and one
        // sound, while cash stays $1,500.
        string output = Run("likes", "1500", "3", "5");
        Assert.Contains("frame 1: cash $1,500, likes 3, animations 0, sounds 0; normal panel", output);
        Assert.Contains("frame 32: cash $1,500, likes 5, animations 1, sounds 1; normal panel", output);
    }

    [Fact]
    public void OnboardingShowsPagesWithIconsAndMarksSeen()
    {
        // The arguments name the story, a message to queue, then three dismissals. The
        // new-workshop pop-up comes first, and the arena message spans two pages.
        string output = Run("onboarding", "esports", "TUTORIAL_POPUP_ARENA", "dismiss", "dismiss", "dismiss");
        Assert.Contains("  pop-up: New workshop / This is your new workshop.", output);
        Assert.Contains("> dismiss\n  pop-up: The arena / Set up the PCs before the match starts.\n  state DLC_UI_Onboarding; cash 0; seen: TUTORIAL_POPUP_NEWWORKSHOP", output);
        Assert.Contains("pop-up: The arena / Press      to end the phase when everything is ready. icons: Return", output);
        // After the last dismissal no pop-up is left, and both messages are recorded as seen.
        Assert.EndsWith("> dismiss\n  state WalkingState; cash 0; seen: TUTORIAL_POPUP_ARENA TUTORIAL_POPUP_NEWWORKSHOP\n", output);
    }

    [Fact]
    public void EasyModeClosesOnceOutsideNewGameAndNoCheatsStaysOff()
    {
        // Postage is switched on and back off, so no option is left on. Outside a new game,
        // continue then shows the in-game menu without the final pop-up.
        string output = Run("easy-mode", "postage", "postage", "continue");
        Assert.Contains("> continue\n  timer False, postage False, budget False, objectives False; cash 0\n  no-cheats achievement on; state UI; in-game menu shown", output);
        Assert.Contains("final pop-up shown False", output);

        EsportsStoryDLC.EsportsProgression.EasyModeSettings easy = Esports().Progression.EasyModeData;
        DifficultySettingsMenu menu = EasyMode();
        // Turning an option on and closing the menu marks easy mode as used. Switching the option
        // off again while the menu is reopened does not clear that mark.
        easy.ShowHiddenObjectives = true;
        menu.HandleExitButton();
        InGameMenu.OpenDLCDifficultyOptions();
        easy.ShowHiddenObjectives = false;
        Program.Step();
        // Child 4 of the menu that Program.EasyModeMenu builds holds the used-in-this-game label.
        Assert.Equal("Easy mode used in this game: Yes", menu.transform.GetChild(4).GetComponent<Text>().text);
        menu.HandleExitButton();
        // The no-cheats achievement stays disabled after the later exit.
        Assert.True(easy.IsNoCheatsAchievementDisabled);
    }

    [Fact]
    public void NewGameFinalPopUpShowsOnlyOnce()
    {
        EsportsStoryDLC dlc = Esports();
        // Marks the run as a new game, so continue shows the final pop-up.
        dlc.m_newGame = true;
        DifficultySettingsMenu menu = EasyMode();
        menu.OnContinuePressed();
        Assert.True(CommonUI.messageBox.gameObject.activeSelf);
        // Back closes the pop-up but leaves the easy-mode menu open.
        Program.Press(PCBSInput.m_exit);
        Assert.True(menu.gameObject.activeSelf);
        // The second continue skips the pop-up already shown and returns straight to walking.
        menu.OnContinuePressed();
        Assert.False(CommonUI.messageBox.gameObject.activeSelf);
        Assert.Equal(GameState.WalkingState, GameController.Get().GetCurrentGameState());
    }

    [Fact]
    public void ExtraBudgetIsGrantedTakenBackAndLockedOnceSpent()
    {
        Esports();
        DifficultySettingsMenu menu = EasyMode();
        // Child 2 of the menu is the extra-budget toggle.
        Toggle budget = menu.transform.GetChild(2).GetComponent<Toggle>();
        // Turning it on grants 5000 to the empty wallet of the fresh scene, and turning it off
        // takes the grant back.
        budget.isOn = true;
        Assert.Equal(5000, CareerStatus.Get().GetCash());
        budget.isOn = false;
        Assert.Equal(0, CareerStatus.Get().GetCash());
        budget.isOn = true;
        Program.Step();
        Assert.True(budget.interactable);
        // Spending even 1 of the granted money locks the toggle on the next frame, so the grant
        // can no longer be taken back.
        CareerStatus.Get().AddCash(-1);
        Program.Step();
        Assert.False(budget.interactable);
    }

    [Fact]
    public void PromptsInITSupportUseTabletAndFollowCustomisation()
    {
        string output = Run("prompts", "it");
        // In IT support the phone prompt uses the tablet key T. The customise prompt shows only
        // after customisation is unlocked.
        Assert.Contains("root x 500\n  usePhone shown: InputIcon USE_TABLET [T] scale 3, spacing 75 \n  toggleCustomise hidden", output);
        Assert.Contains("> customisation unlocked\nroot x 500\n  usePhone shown: InputIcon USE_TABLET [T] scale 3, spacing 75 \n  toggleCustomise shown", output);
    }

    [Fact]
    public void EndPhasePromptEndsDayInArenaStateUnlessTeamMustChange()
    {
        // The workshop scene hides the end-phase prompt.
        Assert.Contains("endPhase hidden", Run("prompts", "esports"));
        EsportsStoryDLC dlc = Esports(EsportsStoryDLC.Scene.ARENA);
        EndPhaseButtonPrompt prompt = Program.PromptPanel(false);
        // In the arena match state the prompt reads End Day and is shown.
        GameController.Get().SetCurrentState(new ArenaState());
        Program.Step();
        Transform root = prompt.transform.GetChild(1);
        Assert.Equal("End Day", root.GetChild(1).GetComponent<Text>().text);
        Assert.True(root.gameObject.activeSelf);
        // A required team change hides it on the next frame.
        dlc.Progression.m_teamChangeRequired = true;
        Program.Step();
        Assert.False(root.gameObject.activeSelf);
    }

    [Fact]
    public void PromptsRebuildOnControlRedefineWithoutStacking()
    {
        // The redefine event is a private static field. Clearing it drops handlers left by earlier
        // tests, so only this panel's handler runs when the event is invoked below.
        FieldInfo redefine = typeof(PCBSInput).GetField("m_onControlRedefineAction", BindingFlags.Static | BindingFlags.NonPublic);
        redefine.SetValue(null, null);
        Esports();
        EndPhaseButtonPrompt prompt = Program.PromptPanel(false);
        Program.Step();
        Transform phone = prompt.transform.GetChild(0);
        GameObject icon = phone.GetChild(0).gameObject;
        // A second ordinary frame must not recreate the icons. The bool check relies on Unity's
        // operator, which reports a destroyed object as false.
        Program.Step();
        Assert.True(icon);
        // The key is Q only while the event runs, so the rebuilt label shows Q even though Tab is
        // restored before the next frame.
        PCBSInput.m_dlcUsePhone.m_key = KeyCode.Q;
        ((Action)redefine.GetValue(null))();
        PCBSInput.m_dlcUsePhone.m_key = KeyCode.Tab;
        Program.Step();
        Assert.False(icon);
        // After the frame the old icon is destroyed, and the container holds just the two rebuilt
        // children instead of old ones stacked with new ones.
        Assert.Equal(2, phone.childCount);
        Assert.Equal("Q", phone.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void TimerFreezesInEasyModeAndHidesWhenNegative()
    {
        // Frozen timers keep showing 1:30 at frame 181, and a negative time hides the timer.
        Assert.Contains("frame 181: timer shown 1:30, frozen look", Run("timer", "90", "frozen"));
        Assert.Contains("frame 181: timer hidden , normal look", Run("timer", "-1"));
    }

    [Fact]
    public void LikesSkipEarlyFramesDropsAndMutedSoundAndShowEasyBudget()
    {
        // Cash 100 plus the 5000 easy budget shows as $5,100. The drop to -2 reads as 0 likes
        // without a new animation, and with sound muted no sound plays.
        string output = Run("likes", "100", "3", "5", "-2", "muted", "budget");
        Assert.Contains("frame 1: cash $5,100, likes 3, animations 0, sounds 0; easy budget panel", output);
        Assert.Contains("frame 32: cash $5,100, likes 5, animations 1, sounds 0; easy budget panel", output);
        Assert.Contains("frame 63: cash $5,100, likes 0, animations 1, sounds 0", output);
    }

    [Fact]
    public void OnboardingQueueFiltersSeenSwitchedOffAndRepeatedMessages()
    {
        EsportsStoryDLC dlc = Esports(EsportsStoryDLC.Scene.STARTER);
        dlc.Progression.EasyModeData.HasShownIntroPopUp = true;
        OnboardingManager manager = Onboarding(dlc);
        Assert.Null(PopUp());
        // A message already recorded as seen is not shown when triggered normally.
        dlc.Progression.SetOnboardingMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PHONE);
        manager.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PHONE);
        Program.Step();
        Assert.Null(PopUp());
        // Passing true shows it anyway, but triggering it twice still yields a single pop-up, so
        // none is left after one dismissal.
        manager.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PHONE, true);
        manager.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PHONE, true);
        Program.Step();
        PopUp().Dismiss();
        Program.Step();
        Assert.Null(PopUp());
        // With onboarding switched off in the debug scene config, a newly triggered message is
        // dropped.
        dlc.DebugSceneConfig.ShowOnboarding = false;
        manager.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_LOCKDOWN);
        Program.Step();
        Assert.Null(PopUp());
    }

    [Fact]
    public void OnboardingWaitsForStatesThatAllowIt()
    {
        EsportsStoryDLC dlc = Esports(EsportsStoryDLC.Scene.ARENA);
        dlc.Progression.EasyModeData.HasShownIntroPopUp = true;
        // The arena match state holds the queued pop-up back.
        GameController.Get().SetCurrentState(new ArenaState());
        Onboarding(dlc);
        Assert.Null(PopUp());
        GameController.Get().GoToPreviousState();
        // A UI state over some other panel still blocks the pop-up. Only the UI state for the
        // panel carrying DaySummary lets the arena pop-up show.
        GameObject summary = Program.Inactive("Day summary");
        summary.AddComponent<DaySummary>();
        GameController.Get().SetCurrentState(new UIState(new GameObject("Other panel")));
        Program.Step();
        Assert.Null(PopUp());
        GameController.Get().SetCurrentState(new UIState(summary));
        Program.Step();
        Assert.Equal("The arena", PopUp().m_title.text);
    }

    [Fact]
    public void EsportsNewGameOpensEasyModeBeforeWorkshopPopUp()
    {
        EsportsStoryDLC dlc = Esports();
        Onboarding(dlc);
        // On a new esports game the difficulty options open first and hold back the workshop
        // pop-up until continue is pressed.
        Assert.True(CommonUI.inGameMenu.m_dlcDifficultyOptions.activeSelf);
        Assert.Null(PopUp());
        CommonUI.inGameMenu.m_dlcDifficultyOptions.GetComponent<DifficultySettingsMenu>().OnContinuePressed();
        Program.Step();
        Assert.Equal("New workshop", PopUp().m_title.text);
    }

    [Fact]
    public void FirstPersistentPCJobQueuesItsPopUp()
    {
        EsportsStoryDLC dlc = Esports(EsportsStoryDLC.Scene.STARTER);
        dlc.Progression.EasyModeData.HasShownIntroPopUp = true;
        OnboardingManager manager = Onboarding(dlc);
        // Job 1 has an unrelated id and job 2 the MANAGER_C_1A1 id. Only checking job 2 queues the
        // own-PC pop-up.
        CareerStatus.Get().m_jobs.Add(new EsportsJob(1, new JobTarget("C_1A1"), new JobDesc { m_id = "OTHER" }));
        CareerStatus.Get().m_jobs.Add(new EsportsJob(2, new JobTarget("C_1A1"), new JobDesc { m_id = "MANAGER_C_1A1" }));
        manager.CheckEsportsFirstPC(1);
        Program.Step();
        Assert.Null(PopUp());
        manager.CheckEsportsFirstPC(2);
        Program.Step();
        Assert.Equal("Your own PC", PopUp().m_title.text);
    }

    [Fact]
    public void ITSupportNewGameSecondAnswerInjectsCashAndCustomisationMailsOnce()
    {
        // Answering yes gives no cash. Answering no gives 2000 and turns on the cash injection and
        // legacy tutorial flags.
        Assert.Contains("> yes\n  state UI; cash 0;", Run("onboarding", "it", "yes"));
        Assert.Contains("> no\n  state UI; cash 2000; seen: \n  cash injection True, legacy tutorial True", Run("onboarding", "it", "no"));
        // Going back and completing customisation mails the office email and clears both flags.
        string output = Run("onboarding", "it", "yes", "back", "TUTORIAL_DLC2_POPUP_CUSTOMISATION_COMPLETE", "dismiss");
        Assert.EndsWith("> dismiss\n  state WalkingState; cash 0; seen: TUTORIAL_DLC2_POPUP_CUSTOMISATION_COMPLETE\n  cash injection False, legacy tutorial False; inbox: Your office is yours\n", output);
        // Forcing the customisation email again still leaves a single inbox entry, so a second
        // send adds nothing.
        ITSupportMothershipCustomisationState.ForceShowCustomisationEmail();
        Assert.Single(SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.m_inbox);
    }
}
