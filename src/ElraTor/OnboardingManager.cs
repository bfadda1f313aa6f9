/*
 * Queues tutorial pop-ups and shows them one at a time when play allows. TriggerMessage drops
 * messages the active story has switched off or already marked as seen, unless forced. It also
 * drops any message that is already current or queued. Tick dequeues the next message only when
 * input is enabled and the game state permits tutorials, records it as current and pushes an
 * OnboardingUIState around OnboardingUI. The UI clears the current message through
 * ClearCurrentMessage when its last page is dismissed. The start helpers queue scene-specific
 * esports pop-ups or open the IT Support new-game box.
 */
using PCBS;
using System.Collections.Generic;
using I2.Loc;
using ElraTor;

namespace ElraTor
{
    public class OnboardingManager : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Member names double as localization keys: OnboardingUI builds
        /// Tutorial/&lt;name&gt;_TITLE and Tutorial/&lt;name&gt;_1, _2 and so on from ToString(),
        /// so renaming a member changes which texts load. NOT_SET means nothing is on screen.
        /// </summary>
        public enum OnboardingMessages
        {
            NOT_SET = -1,

            // ESPORTS
            TUTORIAL_POPUP_MAINGAME,
            TUTORIAL_POPUP_PHONE,
            TUTORIAL_POPUP_PERSISTENTPC,
            TUTORIAL_POPUP_ARENA,
            TUTORIAL_POPUP_DISASTER,
            TUTORIAL_POPUP_CLEANINGJOB,
            TUTORIAL_POPUP_HOW_TO_RESTART,
            TUTORIAL_POPUP_NEWWORKSHOP,
            TUTORIAL_POPUP_MIDWEEK_DEADLINES,
            TUTORIAL_POPUP_LOCKDOWN,

            // DLC2 - IT Support
            TUTORIAL_DLC2_POPUP_MAINGAME,
            TUTORIAL_DLC2_POPUP_CUSTOMISATION_PLACE_PROMPT,
            TUTORIAL_DLC2_POPUP_CUSTOMISATION_BUTTON_PROMPT,
            TUTORIAL_DLC2_POPUP_CUSTOMISATION_FIRST_SLOT,
            TUTORIAL_DLC2_POPUP_CUSTOMISATION_FIRST_PLACEMENT,
            TUTORIAL_DLC2_POPUP_CUSTOMISATION_FIRST_REMOVE,
            TUTORIAL_DLC2_POPUP_CUSTOMISATION_COMPLETE,
            TUTORIAL_DLC2_POPUP_SELL_PC_INTRODUCTION,
            TUTORIAL_DLC2_POPUP_SELL_PC_REMINDER,
            TUTORIAL_DLC2_POPUP_PRINTER,
            TUTORIAL_DLC2_POPUP_OFFSITE,
            TUTORIAL_DLC2_WORK_ON_PC,
            TUTORIAL_DLC2_TAKE_TO_WORKBENCH,
            TUTORIAL_DLC2_INSERT_USB,
            TUTORIAL_DLC2_POWER_ON,
            TUTORIAL_DLC2_INSTALL_PROGRAMS,
            TUTORIAL_DLC2_CLEAN,
            TUTORIAL_DLC2_REPLACE_PARTS,
            TUTORIAL_DLC2_RETURN_PC,
            TUTORIAL_DLC2_COLLECT_REWARD,
            TUTORIAL_DLC2_JOB_COMPLETE,
            TUTORIAL_DLC2_BUY_COMPONENTS,
            TUTORIAL_DLC2_TIME_DELIVERY,
            TUTORIAL_DLC2_END_DAY,
            TUTORIAL_DLC2_MORE_JOBS,
            TUTORIAL_DLC2_PARTS_ARRIVED,
            TUTORIAL_DLC2_HIDDEN_OBJECTIVES,
            TUTORIAL_DLC2_RUNNING_APPS,
            TUTORIAL_DLC2_WILL_IT_RUN,
            TUTORIAL_DLC2_DIAGNOSTIC_ACCEPT,
            TUTORIAL_DLC2_DIAGNOSTIC_STATE,
            TUTORIAL_DLC2_REFORMAT_OS
        };

        [UnityEngine.SerializeField]
        OnboardingUI m_onboardingUI = null;

        /// <summary>
        /// When set, Tick never shows anything, though TriggerMessage still queues messages.
        /// </summary>
        [UnityEngine.SerializeField]
        bool m_disableForTestScene = false; 

        /// <summary>
        /// Pending messages in the order they were triggered; 8 is only the starting capacity.
        /// </summary>
        Queue<OnboardingMessages> m_messageQueue = new Queue<OnboardingMessages>(8);

        /// <summary>
        /// Message on screen now, or NOT_SET; set in Tick and reset by ClearCurrentMessage.
        /// </summary>
        OnboardingMessages m_currMessage = OnboardingMessages.NOT_SET;
      
        public void TriggerStartMessages()
        {
            EsportsStoryDLC storyObject = SceneOnlySingleton<EsportsStoryDLC>.Instance;

            // Until the intro pop-up is recorded as shown, the story is asked for its new-game
            // dialogue.
            if (!storyObject.Progression.EasyModeData.HasShownIntroPopUp)
            {
                storyObject.NewGameDialogueRequested = true;
            }

            // Any scene other than the arena or the starter gets the workshop pop-up; the arena
            // gets its own. Both still pass through the filters in TriggerMessage.
            if (!storyObject.IsCurrentSceneTheArena() && !storyObject.IsCurrentSceneTheStarter())
            {
                TriggerMessage(OnboardingMessages.TUTORIAL_POPUP_NEWWORKSHOP);
            }

            if (storyObject.IsCurrentSceneTheArena() )
            {
                TriggerMessage(OnboardingMessages.TUTORIAL_POPUP_ARENA);
            }
        }

        public void DLC2TriggerStartMessages ()
        {
            // Shown only while the final new-game pop-up has never been marked shown and the scene
            // config allows onboarding; this method does not set that flag itself.
            if (!SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.EasyModeData.EverShownNewGameFinalPopUp
                && SceneOnlySingleton<ITSupportStoryDLC>.Instance.DebugSceneConfig.ShowOnboarding)
            {
                // Both callbacks open the difficulty options; the second first turns on
                // CashInjection and ShowLegacyTutorial and adds s_easyModeCashInjection to the
                // career cash.
                MessageBox.Show(
                    "Tutorial/TUTORIAL_DLC2_POPUP_MAINGAME_TITLE".Localized(), 
                    "Tutorial/TUTORIAL_DLC2_POPUP_EASY_NEWGAME_B_PLAYED_BEFORE_BODY_1".Localized(),
                    () =>
                    {
                        InGameMenu.OpenDLCDifficultyOptions();
                    },
                    true, // Important for a new game
                    () =>
                    {
                        SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.EasyModeData.CashInjection = true;
                        SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression.EasyModeData.ShowLegacyTutorial = true;
                        CareerStatus.Get().AddCash(ITSupportCareerConstants.s_easyModeCashInjection);

                        InGameMenu.OpenDLCDifficultyOptions();
                    },
                    null); // No cancel. Doing other things right now.
            }
        }

        /// <summary>
        /// _forceShow skips only the seen check; the ShowOnboarding switch and the duplicate checks
        /// still apply.
        /// </summary>
        public void TriggerMessage(OnboardingMessages _messageID, bool _forceShow = false)
        {
            if (GameController.IsEsportsDLC())
            {
                // Esports DLC
                EsportsStoryDLC storyObject = SceneOnlySingleton<EsportsStoryDLC>.Instance;

                if (!storyObject.DebugSceneConfig.ShowOnboarding)
                {
                    return;
                }

                if (!_forceShow && storyObject.Progression.HasOnboardingMessageBeenSeen(_messageID))
                {
                    return;
                }
            }
            else
            {
                // Assume It Support DLC
                ITSupportStoryDLC storyObject = SceneOnlySingleton<ITSupportStoryDLC>.Instance;

                if (!storyObject.DebugSceneConfig.ShowOnboarding)
                {
                    return;
                }

                if (!_forceShow && storyObject.Progression.GetOnboardingData().HasOnboardingMessageBeenSeen(_messageID))
                {
                    return;
                }
            }
            
            // A message that is already current or waiting is not queued again, so repeated
            // triggers add it at most once. For example, triggering the arena pop-up twice before
            // Tick leaves one entry.
            if (m_currMessage == _messageID)
            {
                return;
            }

            if (m_messageQueue.Contains(_messageID))
            {
                return;
            }

            m_messageQueue.Enqueue(_messageID);
        }

        /// <summary>
        /// The UI is filled with its first page before the state is pushed, and the back button is
        /// turned off for the pop-up.
        /// </summary>
        private void ShowMessage(OnboardingMessages _messageID)
        {
            m_onboardingUI.Init(this, _messageID);
            OnboardingUIState onboardingState = new OnboardingUIState(m_onboardingUI.gameObject);
            onboardingState.SetBackButton(false);
            GameController.Get().SetCurrentState(onboardingState);
        }

        public bool IsShowing(OnboardingMessages _messageID)
        {
            return m_currMessage == _messageID;
        }

        public void ClearCurrentMessage()
        {
            m_currMessage = OnboardingMessages.NOT_SET;
        }

        public bool AnyOnboardingShowing()
        {
            return m_currMessage != OnboardingMessages.NOT_SET;
        }

        /// <summary>
        /// Tutorials may appear in walking, monitor, computer, phone, printer and mothership
        /// states, and in generic UI only while a day summary is shown. The arena and every other
        /// state return false, so queued messages wait.
        /// </summary>
        private bool DoesThisStateAllowTutorials()
        {
            PCBS.GameState currState = GameController.Get().GetCurrentGameState();
            bool ret = false;
            switch (currState)
            {
                case GameState.LookingAtMonitorState:
                case GameState.WalkingState:
                case GameState.WorkingOnComputerStateBase:
                case GameState.DLC_UsingPhoneState:
                case GameState.DLC2_UsingPrinterState:
                case GameState.DLC2_MothershipCustomisationState:
                case GameState.DLC2_MothershipManifestState:
                    ret = true;
                    break;
                case GameState.UI:
                    {
                        bool isDaySummary = false;
                        // Looks through the current state to the GameObject its UI shows and
                        // accepts only one carrying a DaySummary component; any null along the way
                        // leaves the answer false.
                        State state = GameController.Get().GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically();
                        if (state != null)
                        {
                            UIState uiState = state as UIState;
                            if (uiState != null)
                            {
                                UnityEngine.GameObject go = uiState.GetUIGameObject();
                                if (go != null)
                                {
                                    if (go.GetComponent<DaySummary>() != null)
                                    {
                                        isDaySummary = true;
                                    }
                                }
                            }
                        }
                        ret = isDaySummary;
                    }
                    break;
                case GameState.DLC_ArenaState:
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Queues the persistent-PC pop-up when the job with this ID is an esports job whose target
        /// ID is C_1A1 and whose description ID is MANAGER_C_1A1. The job search is skipped once
        /// that pop-up has been seen.
        /// </summary>
        public void CheckEsportsFirstPC(int _jobID)
        {
            EsportsStoryDLC esportsStoryObject = SceneOnlySingleton<EsportsStoryDLC>.Instance;

            if (!esportsStoryObject.Progression.HasOnboardingMessageBeenSeen(OnboardingMessages.TUTORIAL_POPUP_PERSISTENTPC))
            {
                foreach (Job job in CareerStatus.Get().GetJobs())
                {
                    EsportsJob esportsJob = job as EsportsJob;
                    if (esportsJob != null && esportsJob.GetId() == _jobID && esportsJob.Target != null)
                    {
                        if (esportsJob.Target.ID == "C_1A1" && esportsJob.GetDesc().m_id == "MANAGER_C_1A1")
                        {
                            TriggerMessage(OnboardingMessages.TUTORIAL_POPUP_PERSISTENTPC);
                        }
                    }
                }
            }
        }

        public void Tick()
        {
            if (m_disableForTestScene)
            {
                return;
            }

            // At most one message is dequeued per call, and it becomes current before ShowMessage
            // pushes its state.
            if (m_messageQueue.Count > 0 && PCBSInput.m_isInputEnabled && DoesThisStateAllowTutorials())
            {
                OnboardingMessages messageID = m_messageQueue.Dequeue();
                m_currMessage = messageID;
                ShowMessage(messageID);
            }
        }
    }

}
