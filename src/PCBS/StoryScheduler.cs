/*
 * The esports story's scheduler. When the easy-mode extra budget is switched, it adds that budget to the
 * career cash or takes it back, and records what was granted.
 */
namespace PCBS
{
    public class StoryScheduler
    {
        public static int s_extraBudget = 5000;

        EsportsStoryDLC m_owner;

        public StoryScheduler(EsportsStoryDLC _owner)
        {
            m_owner = _owner;
        }

        public void BudgetCheatChanged()
        {
            EsportsStoryDLC.EsportsProgression.EasyModeSettings easy = m_owner.Progression.EasyModeData;
            int budget = easy.ExtraBudget ? s_extraBudget : 0;
            if (budget != easy.m_budgetGranted)
            {
                CareerStatus.Get().AddCash(budget - easy.m_budgetGranted);
                easy.m_budgetGranted = budget;
            }
        }
    }
}
