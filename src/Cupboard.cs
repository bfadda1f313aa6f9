/*
 * Offers exactly one cupboard action based on what the player holds. A carried PC case is stored.
 * Empty hands that can pick up open the storage UI with a sound. Otherwise a prompt with no
 * control asks the player to drop what they hold.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cupboard : MonoInteractable
{
	public override List<WorldInteraction> GetInteractions()
	{
		List<WorldInteraction> interaction = new List<WorldInteraction>();

		WorkshopController ctrl = WorkshopController.Get();
		if (ctrl.GetCarriedCase())
		{
			interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.STORE_PC, WorldInteraction.Control.DEFAULT, () =>
			{
				ctrl.StoreCarriedCase();
			}));
		}
		else if (ctrl.CanPickUp())
		{
			interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.CUPBOARD, WorldInteraction.Control.DEFAULT, () =>
			{
				GameController gameCtrl = GameController.Get();

				// Filled before the state change, so the UI opens with the current contents.
				WorkshopUI.m_storageUI.Populate();
				gameCtrl.SetCurrentState(new UIState(WorkshopUI.m_storageUI.gameObject));

				SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_cupboardOpenSounds, this.transform);
			}));
		}
		else
		{
			interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.DROP_TO_INTERACT, WorldInteraction.Control.NONE, null));
		}

		return interaction;
	}
}
