// Stand-in for the engine's pointer events (not the engine's code): which button, which pointer and
// where, in the element's own coordinates (the stand-in's world and local coordinates are the same).
namespace UnityEngine.UIElements
{
    public abstract class PointerEventBase
    {
        public int button { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
    }
}
