/*
 * Keeps the cash and likes counters in step with the career and the esports league, rewriting text
 * only when a value differs from the one last shown. A rise in likes plays the NewLikes animation
 * and, unless the phone is muted, a sound. The normal or easy-budget panel is chosen from
 * ExtraBudget every frame.
 */
using PCBS;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class LikesAndMoney : MonoBehaviour
    {
        [SerializeField]
        Text m_cash;
        [SerializeField]
        Text m_likes;
        [SerializeField]
        Animator m_likeAnimator;

        // Easy Mode Extra Budget
        [SerializeField]
        GameObject m_easyRoot;
        [SerializeField]
        GameObject m_normalRoot;

        /// <summary>
        /// Frames after Awake during which a likes rise plays no animation or sound, so the values
        /// loaded at start are not celebrated as new.
        /// </summary>
        const float c_dontPlayAnimFrameCount = 30.0f;
        int m_hackAwakeTime;


        /// <summary>
        /// -1 forces the first Update to write both counters.
        /// </summary>
        int m_setCash = -1;
        int m_setLikes = -1;

        private void Awake()
        {
            m_hackAwakeTime = Time.frameCount;
            UpdateEasyBudget();
        }

        void UpdateEasyBudget()
        {
            bool easy = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.ExtraBudget;
            m_normalRoot.SetActive(!easy);
            m_easyRoot.SetActive(easy);
        }


        private void Update()
        {
            CareerStatus career = CareerStatus.Get();

            // +++ Cash +++
            int cash = career.GetCash();
            if (m_setCash != cash)
            {
                m_setCash = cash;
                m_cash.text = PlayerStatus.ToString(cash);
            }

            // +++ Likes +++
            EsportsStoryDLC storyDLC = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            int likes = storyDLC.Progression.LeagueLikes;
            if (m_setLikes != likes)
            {
                // For example, going from 4 to 6 likes more than 30 frames after Awake plays the
                // effect, while a drop to 3, or any rise in the first 30 frames, only updates the
                // text.
                if ((likes > 0) && (likes > m_setLikes) && 
                    (Time.frameCount - m_hackAwakeTime) > c_dontPlayAnimFrameCount)
                {
                    m_likeAnimator.SetTrigger("NewLikes");

                    if (!storyDLC.Progression.EasyModeData.m_phoneMuted)
                    {
                        SoundPlayer.Get().Play2DSound(storyDLC.Audio.m_newLike);
                    }
                }

                m_setLikes = likes;
                // Negative totals are displayed as 0, but the raw value is stored for the next
                // comparison.
                int showLikes = Mathf.Max(0, likes);
                m_likes.text = showLikes.ToString();
            }

            UpdateEasyBudget();
        }
    }
}
