/*
 * A state that shows a UI panel: the panel is shown on enter and hidden on exit, and the back
 * input leaves it (running the back action first) unless the back button is turned off.
 */
using System;
using UnityEngine;
using PCBS;

public class UIState : State
{
    private GameObject m_ui;
    private Action m_backAction;
    private bool m_backButton = true;

    public UIState(GameObject ui, Action backAction = null)
    {
        m_ui = ui;
        m_backAction = backAction;
    }

    public override GameState GetState()
    {
        return GameState.UI;
    }

    public override bool HandleExit()
    {
        if (!m_backButton)
            return true;
        if (m_backAction != null)
            m_backAction();
        return false;
    }

    public override void OnStateEnter()
    {
        m_ui.SetActive(true);
        if (CommonUI.backButton)
            CommonUI.backButton.gameObject.SetActive(m_backButton);
    }

    public override void OnStateExit()
    {
        m_ui.SetActive(false);
        if (CommonUI.backButton)
            CommonUI.backButton.gameObject.SetActive(false);
    }

    public void SetBackButton(bool enabled)
    {
        m_backButton = enabled;
    }

    public GameObject GetUIGameObject()
    {
        return m_ui;
    }
}
