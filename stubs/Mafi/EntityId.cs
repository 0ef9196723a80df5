// Stand-in for the game's entity id (not the game's code).
using System;
using Mafi.Serialization;

namespace Mafi
{
    public readonly struct EntityId : IEquatable<EntityId>, IComparable<EntityId>
    {
        public static readonly EntityId Invalid = default;
        public readonly int Value;

        public EntityId(int value) { Value = value; }

        public bool IsValid => Value > 0;

        public static void Serialize(EntityId value, BlobWriter writer) => writer.WriteInt(value.Value);
        public static EntityId Deserialize(BlobReader reader) => new EntityId(reader.ReadInt());

        public bool Equals(EntityId other) => Value == other.Value;
        public override bool Equals(object obj) => obj is EntityId other && Equals(other);
        public override int GetHashCode() => Value;
        public int CompareTo(EntityId other) => Value.CompareTo(other.Value);
        public static bool operator ==(EntityId a, EntityId b) => a.Value == b.Value;
        public static bool operator !=(EntityId a, EntityId b) => a.Value != b.Value;
        public override string ToString() => Value.ToString();
    }
}
