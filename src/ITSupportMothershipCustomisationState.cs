/*
 * The game state of the IT-support mothership customisation. ForceShowCustomisationEmail shows the
 * customisation e-mail once per progression.
 */
using PCBS;

public class ITSupportMothershipCustomisationState : State
{
    public override GameState GetState()
    {
        return GameState.DLC2_MothershipCustomisationState;
    }

    public static void ForceShowCustomisationEmail()
    {
        ITSupportProgression progression = SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression;
        if (!progression.m_customisationEmailShown)
        {
            progression.m_customisationEmailShown = true;
            MessageBox.Show("Email/CUSTOMISATION_SUBJECT".Localized(), "Email/CUSTOMISATION_BODY".Localized(), null);
        }
    }
}
