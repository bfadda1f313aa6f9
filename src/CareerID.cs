/*
 * The careers on the main menu; None is free build. Stored as an int under
 * "LastCareerModePlayed".
 */
public enum CareerID
{
    None,
    Classic,
    eSports,
    IT
}
