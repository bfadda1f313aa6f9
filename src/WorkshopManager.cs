/*
 * Main-menu manager of the Steam Workshop items: on start it reads the subscribed items' folders
 * and then reports its data ready.
 */
using PCBS;
using UnityEngine;

public class WorkshopManager : MonoBehaviour
{
    private string[]            m_itemPaths;

    public bool WorkshopDataReady { get; private set; }

    private void Start()
    {
        m_itemPaths = Singleton<SteamWorkshopManager>.Instance.GetSubscribedItemPaths();
        WorkshopDataReady = true;
    }
}
