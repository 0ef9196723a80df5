// Stand-in for the game's prototypes (not the game's code): the fuel a vehicle burns, and how much
// of it its tank holds.
using Mafi.Core.Products;

namespace Mafi.Core.Entities.Dynamic
{
    /// <summary>
    /// Holds a vehicle's fuel product and tank settings; built from the product alone, every other
    /// field keeps its default value.
    /// </summary>
    public class FuelTankProto
    {
        public readonly ProductProto Product;
        public readonly Quantity Capacity;
        public readonly Duration Duration;
        public readonly Duration Reserve;
        public readonly Percent IdleFuelConsumption;
        public readonly Option<ProductProto> WasteProduct;
        public readonly Percent WasteRatio;

        public FuelTankProto(ProductProto product)
        {
            Product = product;
        }

        public FuelTankProto(ProductProto product, Quantity capacity, Duration duration, Duration reserve, Percent idleFuelConsumption,
            Option<ProductProto> wasteProduct, Percent wasteRatio)
            : this(product)
        {
            Capacity = capacity;
            Duration = duration;
            Reserve = reserve;
            IdleFuelConsumption = idleFuelConsumption;
            WasteProduct = wasteProduct;
            WasteRatio = wasteRatio;
        }

        public override string ToString() => $"{Capacity} {Product.Id} for {Duration}";
    }
}
