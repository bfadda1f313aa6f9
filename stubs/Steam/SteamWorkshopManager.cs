/*
 * Stand-in for SteamWorkshopManager: the subscribed Workshop items are the folders under
 * `s_workshopDir` (by default the STEAM_WORKSHOP_DIR environment variable); none named, no items.
 */
using System;
using System.IO;
using UnityEngine;

public class SteamWorkshopManager : MonoBehaviour
{
    public static string s_workshopDir = Environment.GetEnvironmentVariable("STEAM_WORKSHOP_DIR");

    public string[] GetSubscribedItemPaths()
    {
        if (string.IsNullOrEmpty(s_workshopDir) || !Directory.Exists(s_workshopDir))
        {
            return new string[0];
        }
        string[] paths = Directory.GetDirectories(s_workshopDir);
        Array.Sort(paths, StringComparer.Ordinal);
        return paths;
    }
}
