// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Economy;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Fleet
{
    /// <summary>A prototype of a ship's hull.</summary>
    public class FleetEntityHullProto : Proto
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

        /// <summary>What the hull adds to a ship's battle score.</summary>
        public readonly int BattleScore;

        public int BattlePriority { get; internal set; }
        public int HitChanceWeight { get; internal set; }
        public int ExtraRoundsToEscape { get; internal set; }
        public int HullHp { get; internal set; }
        public AssetValue HullValue { get; internal set; } = AssetValue.Empty;
        public Gfx Graphics { get; internal set; }

        /// <summary>The groups of parts the hull can be fitted with (engines, weapons, armor, radar, fuel tanks).</summary>
        public ImmutableArray<FleetPartsGroupProto> PartsGroups { get; internal set; } = ImmutableArray<FleetPartsGroupProto>.Empty;

        public FleetEntityHullProto(ID id, Str strings, int battleScore = 0) : base(id, strings) { BattleScore = battleScore; }

        public class Gfx
        {
            public readonly string IconPath;
            public readonly Percent Width;
            public readonly Percent Height;

            public Gfx(string iconPath, Percent width, Percent height)
            {
                IconPath = iconPath;
                Width = width;
                Height = height;
            }
        }
    }
}
