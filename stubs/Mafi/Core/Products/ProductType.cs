// Stand-in for the game's product kind (not the game's code): the class of the product's proto.
using System;

namespace Mafi.Core.Products
{
    public readonly struct ProductType : IEquatable<ProductType>
    {
        public readonly Type ProtoType;

        public ProductType(Type protoType) { ProtoType = protoType; }

        public bool Equals(ProductType other) => ProtoType == other.ProtoType;
        public override bool Equals(object obj) => obj is ProductType other && Equals(other);
        public override int GetHashCode() => ProtoType?.GetHashCode() ?? 0;
        public static bool operator ==(ProductType a, ProductType b) => a.Equals(b);
        public static bool operator !=(ProductType a, ProductType b) => !a.Equals(b);
        public override string ToString() => ProtoType?.Name ?? "none";
    }
}
