// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static
{
    /// <summary>A prototype of a building or another entity that stands on the map.</summary>
    public class StaticEntityProto : LayoutEntityProto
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
            public static implicit operator EntityProto.ID(ID id) => new EntityProto.ID(id.Value);
        }

        public new ID Id => new ID(base.Id.Value);

        public StaticEntityProto(ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings, layout, graphics) { }

        public StaticEntityProto(ID id, Str strings, EntityLayout layout, Mafi.Core.Prototypes.EntityCosts costs, Gfx graphics) : base(id, strings, layout, costs, graphics) { }
    }
}
