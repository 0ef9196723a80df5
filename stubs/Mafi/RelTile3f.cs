// Stand-in for the game's fractional 3D tile offset (not the game's code).
namespace Mafi
{
    public readonly struct RelTile3f
    {
        public static readonly RelTile3f Zero = default;

        public readonly Fix32 X;
        public readonly Fix32 Y;
        public readonly Fix32 Z;

        public RelTile3f(Fix32 x, Fix32 y, Fix32 z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>A size in meters, as tiles (a tile is two meters).</summary>
        public static RelTile3f FromDimensionsInMeters(float x, float y, float z)
            => new RelTile3f((x / 2.0).ToFix32(), (y / 2.0).ToFix32(), (z / 2.0).ToFix32());

        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
