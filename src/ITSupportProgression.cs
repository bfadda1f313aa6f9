/*
 * The IT-support story's saved progress: easy-mode settings, onboarding messages seen, whether the
 * mothership customisation is unlocked, and the inbox of e-mails shown to the player (their ids).
 */
using System.Collections.Generic;

public class ITSupportProgression
{
    public bool m_customisationUnlocked;
    public List<string> m_inbox = new List<string>();

    ITSupportEasyModeSettings m_easyModeData = new ITSupportEasyModeSettings();
    OnboardingData m_onboardingData = new OnboardingData();

    public ITSupportEasyModeSettings EasyModeData { get { return m_easyModeData; } }

    public OnboardingData GetOnboardingData()
    {
        return m_onboardingData;
    }
}
