/*
 * The bottom of the state stack: the player walks the workshop. Each tick it finds the
 * interactable that the main camera looks at (a ray through the screen centre), shows its
 * interactions as HUD prompts and runs the first one whose control was pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using PCBS;

public class WalkingState : State
{
    public override GameState GetState()
    {
        return GameState.WalkingState;
    }

    public override void OnStateEnter()
    {
        if (CommonUI.s_instance)
        {
            CommonUI.EnableCrosshair();
        }
    }

    public override void OnStateExit()
    {
        if (CommonUI.s_instance)
        {
            CommonUI.DisableCrosshair();
            CommonUI.ShowWorldInteractionInfo(null);
        }
    }

    public override void Tick()
    {
        List<WorldInteraction> interactions = null;
        Camera cam = Camera.main;
        RaycastHit hit;
        if (cam && Physics.Raycast(cam.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2)), out hit))
        {
            MonoInteractable target = hit.collider.GetComponentInParent<MonoInteractable>();
            if (target)
                interactions = target.GetInteractions();
        }
        if (CommonUI.s_instance)
        {
            // Kept centred when the window changes size.
            CommonUI.UpdateCrosshairPosition();
            CommonUI.ShowWorldInteractionInfo(interactions);
        }
        if (interactions == null)
            return;
        foreach (WorldInteraction interaction in interactions)
        {
            if (interaction.Test())
            {
                interaction.m_action();
                return;
            }
        }
    }
}
