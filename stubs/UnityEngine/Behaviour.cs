// Stand-in for the engine (not the engine's code): a component that can be switched off.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }
}
