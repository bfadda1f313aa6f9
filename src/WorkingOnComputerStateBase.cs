/*
 * Base of the states in which the player works on a PC case through a camera: the camera orbits
 * the case while the secondary input is held and pans across the view while the pan input is held,
 * and the HUD shows the state's interaction with the camera controls.
 */
using System.Collections.Generic;
using UnityEngine;
using PCBS;

public abstract class WorkingOnComputerStateBase : State
{
    private const float s_degreesPerPixel = 0.25f;
    private const float s_panUnitsPerPixel = 0.002f;

    protected Case m_case;
    protected Camera m_camera;
    private Vector2 m_lastCursorPos;

    public WorkingOnComputerStateBase(Case caseC, Camera camera)
    {
        m_case = caseC;
        m_camera = camera;
    }

    public override GameState GetState()
    {
        return GameState.WorkingOnComputerStateBase;
    }

    protected virtual void PowerClicked()
    {
    }

    // Turns the camera about the vertical axis through the case by the cursor's x movement, or pans it
    // against the cursor's movement so that the view follows the cursor.
    protected void HandleCameraRotation()
    {
        Vector2 cursor = InputModule.GetLocalCursorPos();
        if (m_camera && PCBSInput.m_secondaryAction.IsHeld())
        {
            float degrees = (cursor.x - m_lastCursorPos.x) * s_degreesPerPixel;
            Vector3 centre = m_case.transform.position;
            m_camera.transform.position = centre + Quaternion.AngleAxis(degrees, Vector3.up) * (m_camera.transform.position - centre);
            m_camera.transform.Rotate(Vector3.up, degrees);
        }
        else if (m_camera && PCBSInput.m_panCamera.IsHeld())
        {
            m_camera.transform.position += m_camera.transform.TransformDirection(m_lastCursorPos - cursor) * s_panUnitsPerPixel;
        }
        m_lastCursorPos = cursor;
    }

    // Shows the interaction (if any) as the HUD prompt; unless it is to be shown alone, the camera
    // controls are listed after it.
    protected void SetInteractions(WorldInteraction interaction, bool alone)
    {
        List<WorldInteraction> interactions = new List<WorldInteraction>();
        if (interaction != null)
            interactions.Add(interaction);
        if (!alone)
            WorldInteraction.AddCameraControls(interactions);
        if (CommonUI.s_instance)
            CommonUI.ShowWorldInteractionInfo(interactions);
    }
}
