// Stand-in for the game's layout entities (not the game's code): a layout keeps the lines it was parsed from.
using System;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities
{
    /// <summary>A prototype of something the player can place.</summary>
    public class EntityProto : Proto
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

        /// <summary>What building it costs, its workers and maintenance (none unless given).</summary>
        public EntityCosts Costs { get; }

        /// <summary>The class of the entities the game makes of this proto.</summary>
        public virtual Type EntityType => null;

        public EntityProto(Proto.ID id, Str strings) : base(id, strings) { }

        public EntityProto(Proto.ID id, Str strings, EntityCosts costs) : base(id, strings) { Costs = costs; }
    }
}
