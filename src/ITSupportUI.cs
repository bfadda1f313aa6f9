/*
 * The IT-support story's HUD rules (ITSupportStoryDLC.UI): the customisation prompt is shown once the
 * progression has unlocked the mothership customisation.
 */
public class ITSupportUI
{
    ITSupportProgression m_progression;

    public ITSupportUI(ITSupportProgression _progression)
    {
        m_progression = _progression;
    }

    public bool AllowedToSeeCustomisation()
    {
        return m_progression.m_customisationUnlocked;
    }
}
