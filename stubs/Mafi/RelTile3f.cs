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

        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
