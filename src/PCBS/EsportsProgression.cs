/*
 * The esports story's saved progress: the phase countdown (negative when no phase is timed), the league
 * likes, whether the team must be changed before the day can end, the easy-mode settings and the
 * onboarding messages already seen.
 */
using ElraTor;
using UnityEngine;

namespace PCBS
{
    public partial class EsportsStoryDLC
    {
        public partial class EsportsProgression
        {
            public bool m_teamChangeRequired;

            EasyModeSettings m_easyModeData = new EasyModeSettings();
            OnboardingData m_onboardingData = new OnboardingData();

            public float PhaseTimer { get; private set; } = -1.0f;
            public int LeagueLikes { get; set; }
            public EasyModeSettings EasyModeData { get { return m_easyModeData; } }

            public void StartPhase(float _seconds)
            {
                PhaseTimer = _seconds;
            }

            public void TickPhase(float _deltaTime)
            {
                if (PhaseTimer > 0.0f)
                {
                    PhaseTimer = Mathf.Max(0.0f, PhaseTimer - _deltaTime);
                }
            }

            public void SetOnboardingMessage(OnboardingManager.OnboardingMessages _message)
            {
                m_onboardingData.SetOnboardingMessage(_message);
            }

            public bool HasOnboardingMessageBeenSeen(OnboardingManager.OnboardingMessages _message)
            {
                return m_onboardingData.HasOnboardingMessageBeenSeen(_message);
            }
        }
    }
}
