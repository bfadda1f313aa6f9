/*
 * The game's inputs, each bound to a key and a joypad button, and the device mode the prompts are
 * drawn for.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds each game input as a static InputBase built from a name, a keyboard or mouse key and a
/// joystick button, and gathers them all in m_inputs; m_inputMode, m_isInputEnabled and the
/// m_onControlRedefineAction event are static too, so every user shares one set. Several inputs
/// share a joystick button: button 3 serves POWER, USE_PHONE and USE_TABLET, and button 2 serves
/// SECONDARY_ACTION, END_PHASE and TOGGLE_CUSTOMISATION.
/// </summary>
public class PCBSInput
{
    public enum Mode
    {
        KEYBOARD,
        JOYSTICK,
    }

    public static Mode m_inputMode;
    public static bool m_isInputEnabled = true;
    public static event Action m_onControlRedefineAction;

    public static InputBase m_action = new InputBase("ACTION", KeyCode.Mouse0, KeyCode.JoystickButton0);
    public static InputBase m_secondaryAction = new InputBase("SECONDARY_ACTION", KeyCode.Mouse1, KeyCode.JoystickButton2);
    public static InputBase m_panCamera = new InputBase("PAN_CAMERA", KeyCode.Mouse2, KeyCode.JoystickButton4);
    public static InputBase m_power = new InputBase("POWER", KeyCode.P, KeyCode.JoystickButton3);
    public static InputBase m_exit = new InputBase("EXIT", KeyCode.Escape, KeyCode.JoystickButton1);
    public static InputBase m_menuBack = new InputBase("MENU_BACK", KeyCode.Backspace, KeyCode.JoystickButton1);
    public static InputBase m_dlcUsePhone = new InputBase("USE_PHONE", KeyCode.Tab, KeyCode.JoystickButton3);
    public static InputBase m_dlc2UseTablet = new InputBase("USE_TABLET", KeyCode.T, KeyCode.JoystickButton3);
    public static InputBase m_dlcEndPhase = new InputBase("END_PHASE", KeyCode.Return, KeyCode.JoystickButton2);
    public static InputBase m_dlc2ToggleCustomisation = new InputBase("TOGGLE_CUSTOMISATION", KeyCode.C, KeyCode.JoystickButton2);

    /// <summary>
    /// Static fields are initialised in the order they are written, so this array must stay below
    /// the inputs; moved above them, it would hold nulls.
    /// </summary>
    public static InputBase[] m_inputs =
    {
        m_action, m_secondaryAction, m_panCamera, m_power, m_exit, m_menuBack,
        m_dlcUsePhone, m_dlc2UseTablet, m_dlcEndPhase, m_dlc2ToggleCustomisation,
    };
}
