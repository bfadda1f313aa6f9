/*
 * The main menu: starts a free-build game, a new or continued game of a career mode, or lists the
 * saves of a mode in the load menu. The game to start is left in the static fields that the
 * workshop scene reads when it loads, and the career played is stored under
 * "LastCareerModePlayed" so that the next menu reopens it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PCBS;

public class MainMenu : MonoBehaviour
{
    public static GameMode                      s_gameMode;
    public static bool                          s_hardMode;
    public static SaveLoadSystem.SaveGameInfo   s_saveToLoad;

    [SerializeField]
    private GameObject                          m_loadMenu;

    public List<SaveLoadSystem.SaveGameInfo>    m_loadList;

    public void PlayFree()
    {
        Singleton<CareerModeManager>.Instance.CareerModeToLoad = (int)CareerID.None;
        StartGame(GameMode.FREEBUILD, false, null);
    }

    public void PlayCareer(GameMode mode, bool hardMode)
    {
        StartGame(mode, hardMode, null);
    }

    // Continues the mode's latest save.
    public void ContinueCareer(GameMode mode)
    {
        StartGame(mode, false, SavesOf(mode).OrderByDescending(x => x.m_header.m_time).FirstOrDefault());
    }

    public void ShowLoadMenu(GameMode mode)
    {
        StoreLastPlayed();
        m_loadList = SavesOf(mode).ToList();
        m_loadMenu.SetActive(true);
        Debug.Log("MainMenu: load menu lists " + m_loadList.Count + " " + mode + " save(s)");
    }

    private void StartGame(GameMode mode, bool hardMode, SaveLoadSystem.SaveGameInfo save)
    {
        StoreLastPlayed();
        s_gameMode = mode;
        s_hardMode = hardMode;
        s_saveToLoad = save;
        Debug.Log("MainMenu: " + (save != null ? "continue " + save.m_header.m_name + ", " : "new ") + mode + (hardMode ? " (hard)" : ""));
    }

    private IEnumerable<SaveLoadSystem.SaveGameInfo> SavesOf(GameMode mode)
    {
        return SaveLoadSystem.GetSaveGames().Where(x => x.m_header.m_gameMode == mode);
    }

    private void StoreLastPlayed()
    {
        PlayerPrefs.SetInt("LastCareerModePlayed", Singleton<CareerModeManager>.Instance.CareerModeToLoad);
    }
}
