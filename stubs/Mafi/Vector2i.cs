// Stand-in for the game's 2D integer vector (not the game's code): plain arithmetic.
using System;

namespace Mafi
{
    public readonly struct Vector2i : IEquatable<Vector2i>
    {
        public readonly int X;
        public readonly int Y;

        public Vector2i(int x, int y) { X = x; Y = y; }

        /// <summary>The length, as a fixed-point number.</summary>
        public Fix32 Length => Fix32.FromDouble(Math.Sqrt((double)X * X + (double)Y * Y));

        public static Vector2i operator +(Vector2i a, Vector2i b) => new Vector2i(a.X + b.X, a.Y + b.Y);
        public static Vector2i operator -(Vector2i a, Vector2i b) => new Vector2i(a.X - b.X, a.Y - b.Y);
        public static bool operator ==(Vector2i a, Vector2i b) => a.Equals(b);
        public static bool operator !=(Vector2i a, Vector2i b) => !a.Equals(b);

        public bool Equals(Vector2i other) => X == other.X && Y == other.Y;
        public override bool Equals(object obj) => obj is Vector2i other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(X, Y);
        public override string ToString() => $"({X}, {Y})";
    }
}
