// Stand-in for the game's basic types (not the game's code): a tile's coordinates.
using System;

namespace Mafi
{
    public readonly struct Tile2i : IEquatable<Tile2i>
    {
        public readonly int X;
        public readonly int Y;

        public Tile2i(int x, int y) { X = x; Y = y; }

        /// <summary>The smaller of each coordinate.</summary>
        public Tile2i Min(Tile2i other) => new Tile2i(Math.Min(X, other.X), Math.Min(Y, other.Y));
        /// <summary>The larger of each coordinate.</summary>
        public Tile2i Max(Tile2i other) => new Tile2i(Math.Max(X, other.X), Math.Max(Y, other.Y));

        /// <summary>The middle of the tile.</summary>
        public Tile2f CenterTile2f => new Tile2f(Fix32.FromDouble(X + 0.5), Fix32.FromDouble(Y + 0.5));

        public bool Equals(Tile2i other) => X == other.X && Y == other.Y;
        public override bool Equals(object obj) => obj is Tile2i other && Equals(other);
        public override int GetHashCode() => X * 65599 + Y;
        public override string ToString() => $"({X}, {Y})";
    }
}
