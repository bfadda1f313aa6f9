/*
 * The esports story's object in a scene, reached through SceneOnlySingleton<EsportsStoryDLC>. It holds the
 * story's progression, audio, scheduler and scene config, knows which story scene it sits in, runs the
 * phase countdown each frame unless easy mode freezes timers, opens the easy-mode options when the
 * new-game dialogue is requested, starts and ticks the scene's onboarding pop-ups, and hands itself to
 * the scene's phase timer as it wakes.
 */
using ElraTor;
using UnityEngine;

namespace PCBS
{
    public partial class EsportsStoryDLC : MonoBehaviour
    {
        public enum Scene { WORKSHOP, STARTER, ARENA }

        public Scene m_scene;
        public bool m_newGame;
        public EsportsAudio m_audio = new EsportsAudio();
        public DebugSceneConfig m_debugSceneConfig = new DebugSceneConfig();
        public OnboardingManager m_onboardingManager;
        public JobTimer m_jobTimer;

        EsportsProgression m_progression = new EsportsProgression();
        StoryScheduler m_storyScheduler;

        public EsportsProgression Progression { get { return m_progression; } }
        public EsportsAudio Audio { get { return m_audio; } }
        public StoryScheduler StoryScheduler { get { return m_storyScheduler; } }
        public DebugSceneConfig DebugSceneConfig { get { return m_debugSceneConfig; } }
        public bool NewGameDialogueRequested { get; set; }

        void Awake()
        {
            m_storyScheduler = new StoryScheduler(this);
            if (m_jobTimer)
            {
                m_jobTimer.Initialise(this);
            }
        }

        void Start()
        {
            if (m_onboardingManager)
            {
                m_onboardingManager.TriggerStartMessages();
            }
        }

        void Update()
        {
            if (!TimerFrozenForEasyMode())
            {
                m_progression.TickPhase(Time.deltaTime);
            }

            if (NewGameDialogueRequested)
            {
                NewGameDialogueRequested = false;
                InGameMenu.OpenDLCDifficultyOptions();
            }

            if (m_onboardingManager)
            {
                m_onboardingManager.Tick();
            }
        }

        public bool TimerFrozenForEasyMode()
        {
            return m_progression.EasyModeData.FreezeTimers;
        }

        public bool IsNewGame()
        {
            return m_newGame;
        }

        public bool IsCurrentSceneTheArena()
        {
            return m_scene == Scene.ARENA;
        }

        public bool IsCurrentSceneTheStarter()
        {
            return m_scene == Scene.STARTER;
        }

        public bool NeedToChangeTeam()
        {
            return m_progression.m_teamChangeRequired;
        }
    }
}
