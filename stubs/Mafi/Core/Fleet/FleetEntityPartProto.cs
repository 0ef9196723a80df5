// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Fleet
{
    /// <summary>A prototype of a part of the player's ship.</summary>
    public class FleetEntityPartProto : Proto
    {
        public new readonly struct ID : IEquatable<ID>
        {
            public readonly string Value;

            public ID(string value) { Value = value; }

            public bool Equals(ID other) => Value == other.Value;
            public override bool Equals(object obj) => obj is ID other && Equals(other);
            public override int GetHashCode() => Value?.GetHashCode() ?? 0;
            public static bool operator ==(ID a, ID b) => a.Equals(b);
            public static bool operator !=(ID a, ID b) => !a.Equals(b);
            public override string ToString() => Value;
            public static implicit operator Proto.ID(ID id) => new Proto.ID(id.Value);
        }

        public new ID Id => new ID(base.Id.Value);

        /// <summary>What the part adds to a ship's battle score.</summary>
        public readonly int BattleScore;

        public FleetEntityPartProto(ID id, Str strings, int battleScore = 0) : base(id, strings) { BattleScore = battleScore; }
    }
}
