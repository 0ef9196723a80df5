using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.World;

namespace COIExtended.Core.Prototypes.Cargo
{
    /// <summary>
    /// Registers the synfuel cargo ship, which the Synfuel Cargo Ships research makes available: it
    /// carries as much as a diesel ship and burns a third of the fuel per trip.
    /// </summary>
    internal class ExtraCargoShipsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            var id = new Proto.ID("CargoShipSynfuel");
            registrator.PrototypesDb.Add(new CargoShipProto(id, Proto.CreateStr(id, "Synfuel cargo ship", "A cargo ship that runs on synfuel."),
                new Quantity(1200), registrator.PrototypesDb.GetOrThrow<ProductProto>(Ids.Products.SynfuelLiquid), new Quantity(20)));
        }
    }
}
