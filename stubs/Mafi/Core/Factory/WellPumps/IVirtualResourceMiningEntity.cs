// Stand-in for the game's entities that mine a resource under the map (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Products;

namespace Mafi.Core.Factory.WellPumps
{
    public interface IVirtualResourceMiningEntity : IEntity
    {
        bool NotifyOnLowReserve { get; }
        string Description { get; }
        ProductProto ProductToMine { get; }
        Quantity QuantityLeftToMine { get; }
        Quantity CapacityOfMine { get; }
    }
}
