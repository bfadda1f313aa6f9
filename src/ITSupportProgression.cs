/*
 * The IT-support story's saved progress: easy-mode settings, onboarding messages seen, whether the
 * mothership customisation is unlocked and whether its e-mail has been shown.
 */
public class ITSupportProgression
{
    public bool m_customisationUnlocked;
    public bool m_customisationEmailShown;

    ITSupportEasyModeSettings m_easyModeData = new ITSupportEasyModeSettings();
    OnboardingData m_onboardingData = new OnboardingData();

    public ITSupportEasyModeSettings EasyModeData { get { return m_easyModeData; } }

    public OnboardingData GetOnboardingData()
    {
        return m_onboardingData;
    }
}
