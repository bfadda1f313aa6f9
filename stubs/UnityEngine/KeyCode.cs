/* Stand-in for UnityEngine.KeyCode: the keys and buttons a host can press. */
namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Mouse0, Mouse1, Mouse2,
        Escape, Return, Space, Tab, Backspace, LeftShift,
        F1, F2, F3, F4,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4
    }
}
