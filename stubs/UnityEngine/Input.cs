/*
 * Stand-in for UnityEngine.Input: keys and the mouse position as a host sets them. A key that
 * goes down (or up) counts as down (or up) until the end of the next frame.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        // Stand-in only: a host presses or releases a key.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down ? s_held.Add(key) : s_held.Remove(key))
                (down ? s_down : s_up).Add(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return s_held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_up.Contains(key);
        }

        internal static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
        }

        internal static void Clear()
        {
            s_held.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }
}
