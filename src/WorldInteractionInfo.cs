/*
 * One prompt slot of the HUD: the icon of the interaction's control and its text. An empty slot
 * is hidden. Its width is its rect's (sized to its content by the UI layout).
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldInteractionInfo : MonoBehaviour
{
    public Text m_label;

    private GameObject m_icon;
    private InputBase m_iconInput;
    private PCBSInput.Mode m_iconMode;

    /// <summary>
    /// A null action hides the slot and blanks its label; because its input is then null, any icon
    /// made for an input is dropped as well.
    /// </summary>
    public void SetAction(WorldInteraction action)
    {
        gameObject.SetActive(action != null);
        InputBase input = action != null ? GetInput(action.m_control) : null;
        // The icon is destroyed and rebuilt only when the input or PCBSInput.m_inputMode differs
        // from what the current icon was made for, so repeated calls for the same control in the
        // same mode keep the existing icon.
        if (input != m_iconInput || PCBSInput.m_inputMode != m_iconMode)
        {
            if (m_icon)
                Destroy(m_icon);
            m_icon = input != null ? CommonUI.inputIcon.CreateForCurrent(input, transform) : null;
            m_iconInput = input;
            m_iconMode = PCBSInput.m_inputMode;
        }
        m_label.text = action != null ? action.m_name : "";
    }

    public float GetWidth()
    {
        return (transform as RectTransform).rect.width;
    }

    /// <summary>
    /// Controls that share an input share its icon: HOLD_DEFAULT and DRAG_DEFAULT show DEFAULT's,
    /// and ROTATE_CAMERA shows ALTERNATIVE's. Any control not listed gives null, so the slot shows
    /// its text with no icon.
    /// </summary>
    static InputBase GetInput(WorldInteraction.Control control)
    {
        switch (control)
        {
            case WorldInteraction.Control.DEFAULT:
            case WorldInteraction.Control.HOLD_DEFAULT:
            case WorldInteraction.Control.DRAG_DEFAULT:
                return PCBSInput.m_action;
            case WorldInteraction.Control.ALTERNATIVE:
            case WorldInteraction.Control.HOLD_ALTERNATIVE:
            case WorldInteraction.Control.ROTATE_CAMERA:
                return PCBSInput.m_secondaryAction;
            case WorldInteraction.Control.PAN_CAMERA:
                return PCBSInput.m_panCamera;
            case WorldInteraction.Control.POWER:
                return PCBSInput.m_power;
            case WorldInteraction.Control.EXIT_INTERACTION:
                return PCBSInput.m_exit;
        }
        return null;
    }
}
