/*
 * The cursor as the game's UI sees it.
 */
using UnityEngine;

public static class InputModule
{
    public static Vector2 GetLocalCursorPos()
    {
        return Input.mousePosition;
    }
}
