// Stand-in for the game's stock of one maintenance product (not the game's code): what is stored and
// what the built entities need of it a month.
using Mafi.Core.Products;

namespace Mafi.Core.Maintenance
{
    public class MaintenanceBuffer : IMaintenanceBufferReadonly
    {
        public ProductProto Product { get; }
        public Quantity Quantity { get; set; }
        public Quantity Capacity { get; set; }
        public PartialQuantity MonthlyNeededMaintenance { get; set; }
        public PartialQuantity MonthlyNeededMaintenanceMax { get; set; }

        public MaintenanceBuffer(ProductProto product) { Product = product; }
    }
}
