// Stand-in for the game's world map (not the game's code): the id of a location.
using System;
using Mafi.Serialization;

namespace Mafi.Core.World
{
    public readonly struct WorldMapLocId : IEquatable<WorldMapLocId>, IComparable<WorldMapLocId>
    {
        public readonly int Value;

        public WorldMapLocId(int value) { Value = value; }

        public static void Serialize(WorldMapLocId value, BlobWriter writer) => writer.WriteInt(value.Value);
        public static WorldMapLocId Deserialize(BlobReader reader) => new WorldMapLocId(reader.ReadInt());

        public static bool operator ==(WorldMapLocId a, WorldMapLocId b) => a.Value == b.Value;
        public static bool operator !=(WorldMapLocId a, WorldMapLocId b) => a.Value != b.Value;

        public bool Equals(WorldMapLocId other) => Value == other.Value;
        public override bool Equals(object obj) => obj is WorldMapLocId other && Equals(other);
        public override int GetHashCode() => Value;
        public int CompareTo(WorldMapLocId other) => Value.CompareTo(other.Value);
        public override string ToString() => Value.ToString();
    }
}
