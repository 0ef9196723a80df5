// Stand-in for the engine (not the engine's code): a component written in a script.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
    }
}
