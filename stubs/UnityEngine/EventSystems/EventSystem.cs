// Stand-in for the engine's UI event system (not the engine's code): the pointer is never over the UI.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() => false;
    }
}
