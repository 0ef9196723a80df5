// Stand-in for the game's 3D tile offset (not the game's code).
namespace Mafi
{
    public readonly struct RelTile3i
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        public RelTile3i(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public RelTile3f CornerRelTile3f => new RelTile3f(X, Y, Z);

        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
