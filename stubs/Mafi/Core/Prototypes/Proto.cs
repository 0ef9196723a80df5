// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Localization;

namespace Mafi.Core.Prototypes
{
    public class Proto : IProto, IComparable<Proto>
    {
        public readonly struct ID : IEquatable<ID>
        {
            public readonly string Value;

            public ID(string value) { Value = value; }

            public bool Equals(ID other) => Value == other.Value;
            public override bool Equals(object obj) => obj is ID other && Equals(other);
            public override int GetHashCode() => Value?.GetHashCode() ?? 0;
            public static bool operator ==(ID a, ID b) => a.Equals(b);
            public static bool operator !=(ID a, ID b) => !a.Equals(b);
            public override string ToString() => Value;
        }

        public readonly struct Str
        {
            public readonly LocStr Name;
            public readonly LocStr DescShort;

            public Str(LocStr name, LocStr descShort = default) { Name = name; DescShort = descShort; }

            public Str(string name, string descShort = "") : this(new LocStr(name, name), new LocStr(name + "__desc", descShort)) { }

            public override string ToString() => Name.ToString();
        }

        /// <summary>Whether the player has not unlocked it yet; UnlockedProtosDb keeps it up to date.</summary>
        public bool IsLocked { get; internal set; } = true;
        public bool IsUnlockedAndAvailable => !IsLocked;

        public ID Id { get; }

        /// <summary>Protos sort by id.</summary>
        public int CompareTo(Proto other) => string.CompareOrdinal(Id.Value, other?.Id.Value);
        public Str Strings { get; }

        /// <summary>Extra data of the proto, one of each type.</summary>
        public Mafi.Collections.Lyst<IProtoParam> Params { get; } = new Mafi.Collections.Lyst<IProtoParam>();

        /// <summary>The game initializes protos once all are registered; until then they may be changed.</summary>
        public bool IsInitialized { get; private set; }

        public Proto AddParam(IProtoParam param)
        {
            Params.Add(param);
            return this;
        }

        public void AddOrReplaceParam(IProtoParam param)
        {
            Params.RemoveAll(p => p.GetType() == param.GetType());
            Params.Add(param);
        }

        public Option<T> GetParam<T>() where T : class, IProtoParam => Params.Find(p => p is T) as T;

        public bool TryGetParam<T>(out T param) where T : class, IProtoParam
        {
            param = Params.Find(p => p is T) as T;
            return param != null;
        }

        public Proto(ID id, Str strings)
        {
            Id = id;
            Strings = strings;
        }

        public static Str CreateStr(ID id, string name, string description = "", string translationComment = "")
            => new Str(new LocStr(id.Value + "__name", name), new LocStr(id.Value + "__desc", description));

        public static Str CreateStr(ID id, string name, LocStr description, string translationComment = "")
            => new Str(new LocStr(id.Value + "__name", name), description);

        public override string ToString() => Id.Value;
    }
}
