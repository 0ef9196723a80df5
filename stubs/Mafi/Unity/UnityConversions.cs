// Stand-in for the game's conversions to engine types (not the game's code).
using UnityEngine;

namespace Mafi.Unity
{
    public static class UnityConversions
    {
        public static Color ToColor(this ColorRgba color) => new Color(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);

        /// <summary>A tile is two world units wide; heights are in the same units.</summary>
        public static Vector3 ToVector3(this RelTile3f tile) => new Vector3(tile.X.ToFloat() * 2f, tile.Z.ToFloat() * 2f, tile.Y.ToFloat() * 2f);
    }
}
