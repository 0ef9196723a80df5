// Stand-in for the game's product with a quantity (not the game's code).
using System;
using Mafi.Core.Products;

namespace Mafi.Core
{
    public readonly struct ProductQuantity : IEquatable<ProductQuantity>
    {
        public static readonly ProductQuantity None = default;

        public readonly ProductProto Product;
        public readonly Quantity Quantity;

        public ProductQuantity(ProductProto product, Quantity quantity)
        {
            Product = product;
            Quantity = quantity;
        }

        public bool IsEmpty => Product == null || Quantity.IsZero;
        public bool IsNotEmpty => !IsEmpty;

        public ProductQuantity WithNewQuantity(Quantity quantity) => new ProductQuantity(Product, quantity);

        public static ProductQuantity operator +(ProductQuantity pq, Quantity quantity) => new ProductQuantity(pq.Product, pq.Quantity + quantity);

        public bool Equals(ProductQuantity other) => Product == other.Product && Quantity == other.Quantity;
        public override bool Equals(object obj) => obj is ProductQuantity other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Product, Quantity);
        public override string ToString() => IsEmpty ? "none" : $"{Quantity} {Product.Id}";
    }
}
