/*
 * The HUD's pop-up question: a title, a body and yes/no buttons, shown as a UI state. An answer
 * closes it and then runs that answer's action; an important box can't be left with back, any
 * other runs the cancel action when left with back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    public Text m_title;
    public Text m_body;
    public Button m_yes;
    public Button m_no;

    private Action m_onYes;
    private Action m_onNo;

    void Awake()
    {
        m_yes.onClick.AddListener(() => Answer(m_onYes));
        m_no.onClick.AddListener(() => Answer(m_onNo));
    }

    public static void Show(string title, string body, Action onYes, bool important = false, Action onNo = null, Action onCancel = null)
    {
        MessageBox box = CommonUI.messageBox;
        box.m_title.text = title;
        box.m_body.text = body;
        box.m_onYes = onYes;
        box.m_onNo = onNo;
        box.m_no.gameObject.SetActive(onNo != null);
        UIState state = new UIState(box.gameObject, onCancel);
        state.SetBackButton(!important);
        GameController.Get().SetCurrentState(state);
    }

    void Answer(Action answer)
    {
        GameController.Get().GoToPreviousState();
        if (answer != null)
            answer();
    }
}
