// Stand-in for the Unity engine (not its code): the keys held now, set by the host's key command.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => HeldKeys.Contains(key);
    }
}
