/*
 * Shows the phase countdown each frame from the esports progression, hiding the panel whenever
 * PhaseTimer is negative. It swaps to the frozen visuals when easy mode freezes timers. Initialise
 * must supply the owner, because Show and UpdateTimeDisplay read from it.
 */
using PCBS;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class JobTimer : MonoBehaviour
    {
        [SerializeField]
        GameObject m_uiRoot;
        [SerializeField]
        Text m_timerText;

        [SerializeField]
        GameObject m_normalRoot;
        [SerializeField]
        GameObject m_frozenRoot;            // Easy Mode

        EsportsStoryDLC m_owner;
        EsportsStoryDLC.EsportsProgression m_progression;


        public void Initialise (EsportsStoryDLC _owner)
        {
            m_owner = _owner;
            m_progression = _owner.Progression;
        }

        private void Awake ()
        {
            m_uiRoot.SetActive(false);
        }

        private void Show (bool _show)
        {
            m_uiRoot.SetActive(_show);
            // Progression is read again on every Show call, so it tracks whatever the owner
            // currently holds.
            m_progression = m_owner.Progression;
        }

        private void UpdateTimeDisplay ()
        {
            float time = m_progression.PhaseTimer;

            // Zero is still displayed; only negative values hide the timer.
            if (time >= 0.0f)
            {
                Show(true);
                m_timerText.text = UtilityTime.LocaliseTimeShort(time);
            }
            else
            {
                Show(false);
            }

            // Easy Mode
            bool frozen = m_owner.TimerFrozenForEasyMode();
            m_normalRoot.SetActive(!frozen);
            m_frozenRoot.SetActive(frozen);
        }

        public void Update ()
        {
            UpdateTimeDisplay();
        }
    }
}
