/*
 * The in-game (pause) menu panel; it also opens the DLC story's difficulty options.
 */
using UnityEngine;

public class InGameMenu : MonoBehaviour
{
    public GameObject m_dlcDifficultyOptions;

    public static void OpenDLCDifficultyOptions()
    {
        GameController.Get().SetCurrentState(new UIState(CommonUI.inGameMenu.m_dlcDifficultyOptions));
    }
}
