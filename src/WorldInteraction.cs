/*
 * Describes one in-world interaction as its prompt text, the control that triggers it and the
 * action to run.
 */
using System.Collections.Generic;

public class WorldInteraction
{
	public enum Control
	{
		NONE,

		DEFAULT,
		ALTERNATIVE,
		POWER,

		HOLD_DEFAULT,
		EXIT_INTERACTION,

		ROTATE_CAMERA,
		PAN_CAMERA,

		DRAG_DEFAULT,
		HOLD_ALTERNATIVE,

		WALK_CONTROLS,
    };

	public string m_name;
	public Control m_control;
	public System.Action m_action;

	public WorldInteraction(string name, Control control, System.Action action)
	{
		m_name = name;
		m_control = control;
		m_action = action;
	}

	/// <summary>
	/// Only DEFAULT, ALTERNATIVE and POWER are polled, each through ConsumeDown; every other
	/// control always returns false.
	/// </summary>
	public bool Test()
	{
		switch (m_control)
		{
			case Control.DEFAULT: return PCBSInput.m_action.ConsumeDown();
			case Control.ALTERNATIVE: return PCBSInput.m_secondaryAction.ConsumeDown();
			case Control.POWER: return PCBSInput.m_power.ConsumeDown();
		}

		return false;
	}

	/// <summary>
	/// Appends rotate-camera and pan-camera entries whose actions do nothing.
	/// </summary>
	internal static void AddCameraControls(List<WorldInteraction> interaction)
	{
		interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.ROTATE_CAMERA, WorldInteraction.Control.ROTATE_CAMERA, () =>
		{
		}));

		interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.PAN_CAMERA, WorldInteraction.Control.PAN_CAMERA, () =>
		{
		}));
	}
}
