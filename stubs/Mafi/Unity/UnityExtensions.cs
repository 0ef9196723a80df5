// Stand-in for the game's Unity helpers (not the game's code).
using UnityEngine;

namespace Mafi.Unity
{
    public static class UnityExtensions
    {
        public static bool TryFindChild(this Transform transform, string path, out Transform child)
        {
            child = transform.Find(path);
            return child != null;
        }
    }
}
