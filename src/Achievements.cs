/*
 * The player's unlocks kept across games: hard mode opens once a career has unlocked it.
 */
using UnityEngine;

public static class Achievements
{
    public static bool IsHardModeUnlocked()
    {
        return PlayerPrefs.GetInt("HardModeUnlocked", 0) == 1;
    }
}
