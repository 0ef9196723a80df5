// Stand-in for the engine (not the engine's code): a coroutine step that waits.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        public readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }
}
