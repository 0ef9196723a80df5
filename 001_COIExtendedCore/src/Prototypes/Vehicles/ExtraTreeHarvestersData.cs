/*
 * Builds the synfuel tree harvester proto and then offers it at two vehicle depots. Its fuel tank
 * comes from the same helper the large trucks use, handed over as a factory that is applied to the
 * registrator's tank builder only when vehicle fuel consumption is on.
 */
using System;
using Mafi;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.TreeHarvesters;

namespace COIExtended.Core.Prototypes.Vehicles
{
    /// <summary>
    /// Registers the synfuel tree harvester (second tier), built at the second and third vehicle
    /// depots like the diesel one.
    /// </summary>
    internal class ExtraTreeHarvestersData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            DynamicEntityProto.ID id = Ids.Vehicles.TreeHarvesterT2S;
            // Wrapping the tank in a function means the tank builder is invoked only in the branch
            // that keeps fuel consumption.
            Func<FuelTankProtoBuilder, FuelTankProto> tank = ExtraTrucksData.createFuelTank(id, 3.Minutes(), Ids.Products.SynfuelLiquid, new Quantity(16), 15.Minutes());
            // With fuel consumption disabled the harvester is registered with no tank at all
            // (Option None).
            TreeHarvesterProto harvester = registrator.PrototypesDb.Add(new TreeHarvesterProto(id,
                Proto.CreateStr(id, "Tree harvester II (synfuel)", "Cuts trees and carries their trunks to a wood chipper; runs on synfuel."),
                Costs.Vehicles.TreeHarvesterT2S.MapToEntityCosts(registrator), 120.Seconds(), 8.Seconds(), new Quantity(12),
                registrator.DisableVehicleFuelConsumption ? Option<FuelTankProto>.None : tank(registrator.FuelTankProtoBuilder)));
            // Both depots are fetched with GetOrThrow, so the base depot protos must already be in
            // the database when this runs.
            registrator.PrototypesDb.GetOrThrow<VehicleDepotProto>(Mafi.Base.Ids.Buildings.VehiclesDepotT2).AddBuildableEntity(harvester);
            registrator.PrototypesDb.GetOrThrow<VehicleDepotProto>(Mafi.Base.Ids.Buildings.VehiclesDepotT3).AddBuildableEntity(harvester);
        }
    }
}
