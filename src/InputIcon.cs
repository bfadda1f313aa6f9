/*
 * Makes the icon of an input for the current input mode (the key, or the joypad button in
 * joystick mode): a small UI object whose text names the control.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputIcon : MonoBehaviour
{
    public float m_size = 32f;

    public GameObject CreateForCurrent(InputBase input, Transform parent, float scale = 1)
    {
        GameObject icon = new GameObject("InputIcon " + input.uiNameLoc);
        RectTransform rt = icon.AddComponent<RectTransform>();
        rt.SetParent(parent, false);
        rt.sizeDelta = new Vector2(m_size, m_size);
        rt.localScale = Vector3.one * scale;
        icon.AddComponent<Text>().text = (PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK ? input.m_joystickKey : input.m_key).ToString();
        return icon;
    }

    // Moves the icon so that the point at `alignment` across its width (0 left, 1 right) is where
    // its pivot was.
    public void Align(GameObject icon, float alignment)
    {
        RectTransform rt = icon.rectTransform();
        icon.transform.position += new Vector3((rt.pivot.x - alignment) * rt.rect.width * rt.lossyScale.x, 0, 0);
    }
}
