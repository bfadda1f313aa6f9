/*
 * The careers on the main menu; None is free build. Stored as an int under
 * "LastCareerModePlayed"; None is 0, what is read before anything is stored, so a first start
 * opens free build, the one button always unlocked.
 */
public enum CareerID
{
    None,
    Classic,
    eSports,
    IT
}
