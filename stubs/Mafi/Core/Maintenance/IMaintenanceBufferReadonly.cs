// Stand-in for the game's stock of one maintenance product (not the game's code).
using Mafi.Core.Products;

namespace Mafi.Core.Maintenance
{
    public interface IMaintenanceBufferReadonly
    {
        ProductProto Product { get; }
        Quantity Quantity { get; }
        Quantity Capacity { get; }
        PartialQuantity MonthlyNeededMaintenance { get; }
        PartialQuantity MonthlyNeededMaintenanceMax { get; }
    }
}
