/*
 * The esports easy-mode flags kept in the progression. The extra budget granted (m_budgetGranted) is locked
 * in once part of it has been spent. Once any flag has been on at a check, the no-cheats achievement stays
 * off for this progression.
 */
namespace PCBS
{
    public partial class EsportsStoryDLC
    {
        public partial class EsportsProgression
        {
            public class EasyModeSettings
            {
                public bool m_phoneMuted;
                public int m_budgetGranted;

                public bool ExtraBudget { get; set; }
                public bool FreezeTimers { get; set; }
                public bool FreePostage { get; set; }
                public bool ShowHiddenObjectives { get; set; }
                public bool EverShownNewGameFinalPopUp { get; set; }
                public bool HasShownIntroPopUp { get; set; }
                public bool IsNoCheatsAchievementDisabled { get; private set; }

                public bool BudgetLocked
                {
                    get { return m_budgetGranted > 0 && CareerStatus.Get().GetCash() < m_budgetGranted; }
                }

                public void CheckForNoCheatsUsed()
                {
                    if (ExtraBudget || FreezeTimers || FreePostage || ShowHiddenObjectives)
                    {
                        IsNoCheatsAchievementDisabled = true;
                    }
                }
            }
        }
    }
}
