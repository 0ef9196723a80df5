// Stand-in for the game's tile distances (not the game's code): a length in tiles.
using System;

namespace Mafi
{
    public readonly struct RelTile1f : IEquatable<RelTile1f>
    {
        public static readonly RelTile1f Zero = default;

        public readonly Fix32 Value;

        public RelTile1f(Fix32 value) { Value = value; }

        public RelTile1f Min(RelTile1f other) => new RelTile1f(Value.Min(other.Value));
        public RelTile1f Max(RelTile1f other) => new RelTile1f(Value.Max(other.Value));

        public static RelTile1f operator +(RelTile1f a, RelTile1f b) => new RelTile1f(a.Value + b.Value);
        public static RelTile1f operator *(RelTile1f a, Fix32 scale) => new RelTile1f(a.Value * scale);

        public bool Equals(RelTile1f other) => Value == other.Value;
        public override bool Equals(object obj) => obj is RelTile1f other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => $"{Value} tiles";
    }
}
