/*
 * Main-menu manager of the careers: on start it learns which story DLCs are installed and then
 * reports its data ready. The base game's career (Classic) is always valid. It keeps the career
 * the menu is about to load and shows the preview of a career that can't be played.
 */
using System.Collections.Generic;
using UnityEngine;

public class CareerModeManager : MonoBehaviour
{
    [SerializeField]
    private uint                m_eSportsAppId;
    [SerializeField]
    private uint                m_itAppId;
    [SerializeField]
    private GameObject          m_careerPreview;

    private List<CareerID>      m_installed = new List<CareerID>();

    public bool DlcDataReady { get; private set; }
    public int CareerModeToLoad { get; set; }

    private void Start()
    {
        if (SteamManager.IsDLCInstalled(m_eSportsAppId))
            m_installed.Add(CareerID.eSports);
        if (SteamManager.IsDLCInstalled(m_itAppId))
            m_installed.Add(CareerID.IT);
        DlcDataReady = true;
    }

    public bool IsCareerDLCValid(CareerID id)
    {
        return id == CareerID.Classic || m_installed.Contains(id);
    }

    public void ShowCareerPreview(bool show)
    {
        if (m_careerPreview) m_careerPreview.SetActive(show);
    }

    public void LoadCareerMode(CareerID id)
    {
        CareerModeToLoad = (int)id;
    }
}
