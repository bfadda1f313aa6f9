/*
 * Offers a prompt, built from the localized format and partName, that fires the tInteract trigger
 * on the assigned Animator. With no Animator, no interaction is offered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.Serialization;

public class JALNOVEX_GPU_Interactable : MonoInteractable
{   
    public string partName;
    
    public Animator GPU_Animator;

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> interaction = new List<WorldInteraction>();

        if (GPU_Animator)
        {
            string locWorldAction = string.Format(I2.Loc.ScriptLocalization.InWorldActions.JALNOVEX_GPU, partName);
            interaction.Add(new WorldInteraction(locWorldAction, WorldInteraction.Control.DEFAULT, () =>
            {

                // The Animator controller needs a trigger parameter with exactly this name.
                GPU_Animator.SetTrigger("tInteract");
                
            }));
        }

        return interaction;
    }
}
