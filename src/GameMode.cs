/*
 * The game mode being played. FREE_BUILD is the value before a mode is chosen (the default);
 * FREEBUILD is the free-build mode itself.
 */
public enum GameMode
{
    FREE_BUILD,
    FREEBUILD,
    CAREER,
    HOW_TO_BUILD_A_PC,
    DLC_ESPORTS,
    DLC_ITSUPPORT,
}
