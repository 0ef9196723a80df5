// Stand-in for the engine's event handlers (not the engine's code).
namespace UnityEngine.UIElements
{
    public delegate void EventCallback<in TEventType>(TEventType evt);
}
