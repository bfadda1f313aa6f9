/*
 * Time formatting for timers: LocaliseTimeShort(90) gives "1:30".
 */
using System;

public static class UtilityTime
{
    public static string LocaliseTimeShort(float seconds)
    {
        int whole = (int)Math.Floor(seconds);
        return string.Format("{0}:{1:00}", whole / 60, whole % 60);
    }
}
