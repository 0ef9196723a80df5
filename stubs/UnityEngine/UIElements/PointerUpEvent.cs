// Stand-in for the engine's pointer events (not the engine's code).
namespace UnityEngine.UIElements
{
    public class PointerUpEvent : PointerEventBase
    {
    }
}
