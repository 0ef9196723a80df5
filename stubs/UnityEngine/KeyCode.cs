// Stand-in for the Unity engine (not its code): the keys that shortcuts are made of.
namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space, Escape, Return, Tab, PageUp, PageDown,
        Alpha0, Alpha1, Alpha2, Alpha3,
        KeypadPlus, KeypadMinus,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, LeftControl, LeftAlt, RightShift, RightControl,
        Mouse0, Mouse1,
    }
}
