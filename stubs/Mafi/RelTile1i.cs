// Stand-in for the game's basic types (not the game's code): a whole number of tiles.
using System;

namespace Mafi
{
    public readonly struct RelTile1i : IEquatable<RelTile1i>
    {
        public readonly int Value;

        public RelTile1i(int value) { Value = value; }

        public bool IsNegative => Value < 0;

        public bool Equals(RelTile1i other) => Value == other.Value;
        public override bool Equals(object obj) => obj is RelTile1i other && Equals(other);
        public override int GetHashCode() => Value;
        public override string ToString() => Value.ToString();
    }
}
