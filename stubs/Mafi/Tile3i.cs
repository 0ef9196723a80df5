// Stand-in for the game's tile position with a height (not the game's code).
using System;

namespace Mafi
{
    public readonly struct Tile3i : IEquatable<Tile3i>
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        public Tile3i(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Tile2i Tile2i => new Tile2i(X, Y);

        public bool Equals(Tile3i other) => X == other.X && Y == other.Y && Z == other.Z;
        public override bool Equals(object obj) => obj is Tile3i other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
