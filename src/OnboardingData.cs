/*
 * The onboarding messages a story's player has already seen (marked when the last page is dismissed).
 */
using System.Collections.Generic;
using ElraTor;

public class OnboardingData
{
    HashSet<OnboardingManager.OnboardingMessages> m_seen = new HashSet<OnboardingManager.OnboardingMessages>();

    public void SetOnboardingMessage(OnboardingManager.OnboardingMessages _message)
    {
        m_seen.Add(_message);
    }

    public bool HasOnboardingMessageBeenSeen(OnboardingManager.OnboardingMessages _message)
    {
        return m_seen.Contains(_message);
    }
}
