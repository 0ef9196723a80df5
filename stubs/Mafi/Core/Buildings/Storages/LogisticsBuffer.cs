// Stand-in for the game's storages (not the game's code): the products a storage holds, with the
// thresholds that trucks import up to and export from.
using Mafi.Core.Products;

namespace Mafi.Core.Buildings.Storages
{
    public class LogisticsBuffer
    {
        /// <summary>The step the threshold sliders move by.</summary>
        public static Percent SingleStep = 10.Percent();

        public ProductProto Product { get; }
        public Quantity Capacity { get; private set; }
        public Quantity Quantity { get; private set; }
        public Percent ImportUntilPercent { get; private set; }
        public Percent ExportFromPercent { get; private set; } = Percent.Hundred;
        /// <summary>Set while the buffer is being emptied before its product is cleared.</summary>
        public bool CleaningMode { get; private set; }

        public LogisticsBuffer(Quantity capacity, ProductProto product)
        {
            Capacity = capacity;
            Product = product;
        }

        public void SetCapacity(Quantity capacity)
        {
            Capacity = capacity;
            Quantity = Quantity.Min(capacity);
        }

        /// <summary>Stores as much of the quantity as fits; returns what did not.</summary>
        public Quantity StoreAsMuchAs(Quantity quantity)
        {
            Quantity stored = quantity.Min(Capacity - Quantity);
            Quantity += stored;
            return quantity - stored;
        }

        internal void StartCleaning() => CleaningMode = true;

        internal void Clear() => Quantity = Quantity.Zero;
    }
}
