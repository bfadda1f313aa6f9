/*
 * The IT-support mothership customisation (its game state itself is outside this project).
 * ForceShowCustomisationEmail puts the customisation e-mail in the player's inbox unless it is
 * already there.
 */
public static class ITSupportMothershipCustomisationState
{
    public const string c_customisationEmail = "CUSTOMISATION";

    public static void ForceShowCustomisationEmail()
    {
        ITSupportProgression progression = SceneOnlySingleton<ITSupportStoryDLC>.Instance.Progression;
        if (!progression.m_inbox.Contains(c_customisationEmail))
        {
            progression.m_inbox.Add(c_customisationEmail);
        }
    }
}
