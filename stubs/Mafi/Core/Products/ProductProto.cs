// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Products
{
    /// <summary>A prototype of a product; products sort by id (the machine inspector orders maintenance buffers by product).</summary>
    public class ProductProto : Proto, IProtoWithIcon, IComparable<ProductProto>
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

            public static void Serialize(ID id, Mafi.Serialization.BlobWriter writer) => writer.WriteString(id.Value);
            public static ID Deserialize(Mafi.Serialization.BlobReader reader) => new ID(reader.ReadString());
        }

        public new ID Id => new ID(base.Id.Value);

        public int CompareTo(ProductProto other) => string.CompareOrdinal(Id.Value, other?.Id.Value);

        /// <summary>The kind of product (countable, loose, fluid, ...): its proto's class.</summary>
        public ProductType Type => new ProductType(GetType());
        public Gfx Graphics { get; }
        public string IconPath => Graphics.IconPath;
        public bool IsStorable { get; private set; }
        public bool IsPhantom { get; }

        /// <summary>The loose product this one turns into when dumped on the terrain, if any.</summary>
        public Option<LooseProductProto> DumpableProduct => this as LooseProductProto;

        public ProductProto(ID id, Str strings, Gfx graphics = null, bool isPhantom = false) : base(id, strings)
        {
            IsPhantom = isPhantom;
            // A product that exists only as a number is not kept in storages.
            IsStorable = !(this is VirtualProductProto);
            Graphics = graphics ?? new Gfx(Option<string>.None, "");
        }

        public class Gfx
        {
            public Option<string> PrefabPath { get; }
            public string IconPath { get; private set; }
            public ColorRgba Color { get; }
            public ColorRgba TransportColor { get; set; }
            public ColorRgba TransportAccentColor { get; set; }

            public Gfx(Option<string> prefabPath, string iconPath, ColorRgba color = default, object accentColor = null, object extra = null)
            {
                PrefabPath = prefabPath;
                IconPath = iconPath;
                Color = color;
            }

            public override string ToString() => IconPath;
        }
    }
}
