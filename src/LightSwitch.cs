/*
 * The workshop's light switch. Clicking it flips the lights and tells every listener (the cameras'
 * light profiles) through OnClickedLightSwitch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LightSwitch : MonoInteractable
{
    public static event Action OnClickedLightSwitch;

    [SerializeField]
    private string m_interactionPrompt;

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> interaction = new List<WorldInteraction>();
        interaction.Add(new WorldInteraction(I2.Loc.LocalizationManager.GetTermTranslation(m_interactionPrompt), WorldInteraction.Control.DEFAULT, () =>
        {
            GameController.Get().ToggleLights();
            if (OnClickedLightSwitch != null)
            {
                OnClickedLightSwitch();
            }
        }));
        return interaction;
    }
}
