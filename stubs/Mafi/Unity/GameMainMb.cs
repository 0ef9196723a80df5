// Stand-in for the game's entry behaviour (not the game's code): the Unity object that holds the
// game's Main.
using UnityEngine;

namespace Mafi.Unity
{
    public class GameMainMb : MonoBehaviour
    {
        private Option<Main> m_main;

        public GameMainMb(Main main = null) { m_main = main; }
    }
}
