// Stand-in for the game's product buffer (not the game's code): one product up to a capacity.
using System;

namespace Mafi.Core.Products
{
    public class ProductBuffer : IProductBuffer
    {
        public ProductProto Product { get; }
        public Quantity Capacity { get; }
        public Quantity Quantity { get; private set; }

        public ProductBuffer(Quantity capacity, ProductProto product)
        {
            Capacity = capacity;
            Product = product;
        }

        public bool IsEmpty => Quantity.IsZero;
        public bool IsNotEmpty => Quantity.IsPositive;
        public bool IsFull => Quantity >= Capacity;
        public Quantity UsableCapacity => (Capacity - Quantity).Max(Quantity.Zero);

        public void StoreExactly(Quantity quantity)
        {
            if (quantity > UsableCapacity)
                throw new InvalidOperationException($"Buffer of {Product.Id} can't store {quantity}: {UsableCapacity} free.");
            Quantity += quantity;
        }

        public void RemoveExactly(Quantity quantity)
        {
            if (quantity > Quantity)
                throw new InvalidOperationException($"Buffer of {Product.Id} can't give {quantity}: holds {Quantity}.");
            Quantity -= quantity;
        }

        public Quantity StoreAsMuchAs(Quantity quantity)
        {
            Quantity stored = quantity.Min(UsableCapacity);
            Quantity += stored;
            return quantity - stored;
        }

        public Quantity StoreAsMuchAs(ProductQuantity pq) => StoreAsMuchAs(pq.Quantity);

        public Quantity StoreAsMuchAsReturnStored(Quantity quantity) => quantity - StoreAsMuchAs(quantity);

        public bool CanStore(Quantity quantity) => quantity <= UsableCapacity;

        /// <summary>Empties the buffer; returns what it held.</summary>
        public Quantity Clear()
        {
            Quantity held = Quantity;
            Quantity = Quantity.Zero;
            return held;
        }

        public Quantity RemoveAsMuchAs(Quantity quantity)
        {
            Quantity removed = quantity.Min(Quantity);
            Quantity -= removed;
            return removed;
        }

        public static void Serialize(ProductBuffer value, Mafi.Serialization.BlobWriter writer) => writer.WriteGeneric(value);

        public static ProductBuffer Deserialize(Mafi.Serialization.BlobReader reader) => reader.ReadGenericAs<ProductBuffer>();

        public override string ToString() => $"{Quantity}/{Capacity} {Product?.Id}";
    }
}
