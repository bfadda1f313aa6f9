/*
 * One player input (an action the player can press) bound to a key and a joypad button, with the
 * name that tutorial texts use for it in <input=NAME> tags.
 */
using UnityEngine;

public class InputBase
{
    public KeyCode m_key;
    public KeyCode m_joystickKey;
    public string uiNameLoc;
    // The frame whose press ConsumeDown has already answered.
    internal int m_consumedFrame = -1;

    public InputBase(string name, KeyCode key, KeyCode joystickKey)
    {
        uiNameLoc = name;
        m_key = key;
        m_joystickKey = joystickKey;
    }

    public bool IsDown()
    {
        return PCBSInput.m_isInputEnabled && (Input.GetKeyDown(m_key) || Input.GetKeyDown(m_joystickKey));
    }

    public bool IsHeld()
    {
        return PCBSInput.m_isInputEnabled && (Input.GetKey(m_key) || Input.GetKey(m_joystickKey));
    }

    // True once for a press: a second call in the same frame answers false.
    public bool ConsumeDown()
    {
        if (!IsDown() || m_consumedFrame == Time.frameCount)
            return false;
        m_consumedFrame = Time.frameCount;
        return true;
    }
}
