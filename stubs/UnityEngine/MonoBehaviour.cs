// Stand-in for the engine (not the engine's code): a component written in a script.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the coroutine's first step; the stand-in has no frames to run the rest in.</summary>
        public object StartCoroutine(System.Collections.IEnumerator routine)
        {
            routine.MoveNext();
            return routine;
        }
    }
}
