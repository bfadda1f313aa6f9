/*
 * The IT-support story's object in a scene, reached through SceneOnlySingleton<ITSupportStoryDLC>: its
 * progression, its HUD rules and the scene's debug config. It starts and ticks the scene's onboarding
 * pop-ups.
 */
using ElraTor;
using UnityEngine;

public class ITSupportStoryDLC : MonoBehaviour
{
    public DebugSceneConfig m_debugSceneConfig = new DebugSceneConfig();
    public OnboardingManager m_onboardingManager;

    ITSupportProgression m_progression = new ITSupportProgression();
    ITSupportUI m_ui;

    public ITSupportProgression Progression { get { return m_progression; } }
    public DebugSceneConfig DebugSceneConfig { get { return m_debugSceneConfig; } }
    public ITSupportUI UI { get { return m_ui; } }

    void Awake()
    {
        m_ui = new ITSupportUI(m_progression);
    }

    void Start()
    {
        if (m_onboardingManager)
        {
            m_onboardingManager.DLC2TriggerStartMessages();
        }
    }

    void Update()
    {
        if (m_onboardingManager)
        {
            m_onboardingManager.Tick();
        }
    }
}
