// Stand-in for the engine's mouse buttons (not the engine's code).
namespace UnityEngine.UIElements
{
    public enum MouseButton
    {
        LeftMouse = 0,
        RightMouse = 1,
        MiddleMouse = 2,
    }
}
