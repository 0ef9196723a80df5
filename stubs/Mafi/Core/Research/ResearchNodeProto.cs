// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Collections.ImmutableCollections;
using Mafi.Collections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Research
{
    /// <summary>A prototype of a node of the research tree.</summary>
    public class ResearchNodeProto : Proto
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

        public Duration ResearchDuration { get; internal set; }
        public Vector2i GridPosition { get; set; }

        private Lyst<ResearchNodeProto> m_parents = new Lyst<ResearchNodeProto>();

        public ImmutableArray<ResearchNodeProto> Parents
        {
            get => m_parents.ToImmutableArray();
            internal set => m_parents = new Lyst<ResearchNodeProto>(value);
        }

        /// <summary>What finishing the research unlocks.</summary>
        public ImmutableArray<Proto> ProtosToUnlock { get; internal set; } = ImmutableArray<Proto>.Empty;

        /// <summary>What finishing the research unlocks, as units of the unlocking tree.</summary>
        public ImmutableArray<Mafi.Core.UnlockingTree.IUnlockNodeUnit> Units
            => ImmutableArray.Create<Mafi.Core.UnlockingTree.IUnlockNodeUnit>(new Mafi.Core.UnlockingTree.ProtoUnlock(ProtosToUnlock.As<IProto>()));

        /// <summary>Nodes or protos that must be done or built before this node can be researched.</summary>
        public ImmutableArray<Proto> RequiredProtos { get; internal set; } = ImmutableArray<Proto>.Empty;
        public int VehicleCapIncrease { get; internal set; }
        public bool RequiresSpacePoints { get; internal set; }
        public ImmutableArray<string> Icons { get; internal set; } = ImmutableArray<string>.Empty;

        public ResearchNodeProto(ID id, Str strings) : base(id, strings) { }
    }
}
