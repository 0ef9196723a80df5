// Stand-in for the game's tile offset (not the game's code).
using System;

namespace Mafi
{
    public readonly struct RelTile2i : IEquatable<RelTile2i>
    {
        public readonly int X;
        public readonly int Y;

        public RelTile2i(int x, int y)
        {
            X = x;
            Y = y;
        }

        public bool IsZero => X == 0 && Y == 0;
        public RelTile3i ExtendZ(int z) => new RelTile3i(X, Y, z);

        public bool Equals(RelTile2i other) => X == other.X && Y == other.Y;
        public override bool Equals(object obj) => obj is RelTile2i other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(X, Y);
        public static bool operator ==(RelTile2i a, RelTile2i b) => a.Equals(b);
        public static bool operator !=(RelTile2i a, RelTile2i b) => !a.Equals(b);
        public override string ToString() => $"{X}x{Y}";
    }
}
