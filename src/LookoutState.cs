/*
 * Puts the main camera at a lookout's view; leaving (the back input) puts it back and calls the
 * exit callback.
 */
using System;
using UnityEngine;
using PCBS;

public class LookoutState : State
{
    private LookoutSettings m_settings;
    private Action m_onExit;
    private Vector3 m_cameraPos;
    private Quaternion m_cameraRot;

    public LookoutState(LookoutSettings settings, Action onExit)
    {
        m_settings = settings;
        m_onExit = onExit;
    }

    public override GameState GetState()
    {
        return GameState.LookoutState;
    }

    public override void OnStateEnter()
    {
        Transform cam = Camera.main.transform;
        m_cameraPos = cam.position;
        m_cameraRot = cam.rotation;
        cam.position = m_settings.m_view.position;
        cam.rotation = m_settings.m_view.rotation;
    }

    public override void OnStateExit()
    {
        Transform cam = Camera.main.transform;
        cam.position = m_cameraPos;
        cam.rotation = m_cameraRot;
    }

    public override void OnStateDestroy()
    {
        m_onExit();
    }
}
