/*
 * Debug switches; s_fastWork makes installing and screwing finish at once.
 */
public static class DebugVars
{
    public static bool s_fastWork;
}
