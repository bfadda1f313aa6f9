/*
 * Stand-in for the Steam client wrapper SteamManager. There is no Steam client here, so it owns no
 * DLC: IsDLCInstalled is true only for an id that test code put in `s_ownedDLC`.
 */
using System.Collections.Generic;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static HashSet<uint> s_ownedDLC = new HashSet<uint>();

    public static bool IsDLCInstalled(uint appId)
    {
        return s_ownedDLC.Contains(appId);
    }
}
