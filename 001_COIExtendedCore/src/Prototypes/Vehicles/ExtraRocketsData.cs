using Mafi;
using Mafi.Core;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.SpaceProgram;
using Mafi.Core.Vehicles.RocketTransporters;

namespace COIExtended.Core.Prototypes.Vehicles
{
    /// <summary>
    /// Registers the third cargo rocket, which burns synfuel and lifts the largest payload, and the
    /// transporter that carries it to the launch pad (the rocket research unlocks the transporter).
    /// </summary>
    internal class ExtraRocketsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            DynamicEntityProto.ID rocketId = Ids.Rockets.CargoRocketT3;
            db.Add(new RocketProto(rocketId, Proto.CreateStr(rocketId, "Cargo rocket III", "A synfuel rocket that carries the largest payloads to orbit."),
                Costs.Vehicles.LargeTruckS.MapToEntityCosts(registrator), db.GetOrThrow<ProductProto>(Ids.Products.SynfuelLiquid).WithQuantity(400),
                new Quantity(6000)));
            DynamicEntityProto.ID transporterId = Mafi.Base.Ids.Rockets.GetRocketTransporterId(rocketId);
            db.Add(new RocketTransporterProto(transporterId, Proto.CreateStr(transporterId, "Rocket transporter III", "Carries the cargo rocket III to its launch pad."),
                new FuelTankProto(db.GetOrThrow<ProductProto>(Ids.Products.SynfuelLiquid))));
        }
    }
}
