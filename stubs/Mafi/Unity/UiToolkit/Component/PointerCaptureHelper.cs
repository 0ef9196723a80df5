// Stand-in for the game's pointer capture (not the game's code): which pointers an element holds.
using UnityEngine.UIElements;

namespace Mafi.Unity.UiToolkit.Component
{
    public static class PointerCaptureHelper
    {
        public static void CapturePointer(VisualElement element, int pointerId) => element.CapturedPointers.Add(pointerId);

        public static bool HasPointerCapture(VisualElement element, int pointerId) => element.CapturedPointers.Contains(pointerId);

        public static void ReleasePointer(VisualElement element, int pointerId) => element.CapturedPointers.Remove(pointerId);
    }
}
