// Stand-in for the engine (not the engine's code): a part of a game object.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;

        public bool TryGetComponent<T>(out T component) where T : Component
        {
            component = gameObject?.GetComponent<T>();
            return component != null;
        }
    }
}
