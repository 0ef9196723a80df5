/*
 * Adds four excavators to the top vehicle depot through one helper. Each bucket is set to a third
 * of a truck capacity from ExtraTrucksData. The helper builds a fuel tank for the given fuel,
 * picks the cost template from the id and writes the bucket size into the description. It then
 * adds the prototype and returns it, so the depot receives the same object that was registered.
 */
using System;
using Mafi;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.Excavators;

namespace COIExtended.Core.Prototypes.Vehicles
{
    /// <summary>
    /// Registers the large excavators (diesel, hydrogen and synfuel) that fill the large trucks in
    /// three loads, and a synfuel variant of the mega excavator, which fills a haul truck in three
    /// loads. All are built at the top vehicle depot.
    /// </summary>
    internal class ExtraExcavatorsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            VehicleDepotProto depot = registrator.PrototypesDb.GetOrThrow<VehicleDepotProto>(Mafi.Base.Ids.Buildings.VehiclesDepotT3);
            // Integer division drops any remainder, so the bucket times three can come out just
            // below the truck capacity.
            int largeCapacity = ExtraTrucksData.CAPACITY_T3 / 3;
            // The three large excavators differ only in fuel; they share the bucket size and the
            // LargeExcavator costs.
            depot.AddBuildableEntity(addExcavator(registrator, Ids.Vehicles.LargeExcavator, "Large excavator", Mafi.Base.Ids.Products.Diesel, largeCapacity));
            depot.AddBuildableEntity(addExcavator(registrator, Ids.Vehicles.LargeExcavatorH, "Large excavator (hydrogen)", Mafi.Base.Ids.Products.Hydrogen, largeCapacity));
            depot.AddBuildableEntity(addExcavator(registrator, Ids.Vehicles.LargeExcavatorS, "Large excavator (synfuel)", Ids.Products.SynfuelLiquid, largeCapacity));
            depot.AddBuildableEntity(addExcavator(registrator, Ids.Vehicles.ExcavatorT3S, "Mega excavator (synfuel)", Ids.Products.SynfuelLiquid,
                ExtraTrucksData.CAPACITY_T4 / 3));
        }

        private static ExcavatorProto addExcavator(ProtoRegistrator registrator, DynamicEntityProto.ID id, string name, ProductProto.ID fuelId, int capacity)
        {
            // createFuelTank returns a builder function, which runs only when fuel consumption is
            // enabled.
            Func<FuelTankProtoBuilder, FuelTankProto> tank = ExtraTrucksData.createFuelTank(id, 2.Minutes(), fuelId, new Quantity(30), 20.Minutes());
            // Only the synfuel mega excavator has its own cost template; every other id falls back
            // to LargeExcavator.
            EntityCostsTpl costs = id == Ids.Vehicles.ExcavatorT3S ? Costs.Vehicles.ExcavatorT3S : Costs.Vehicles.LargeExcavator;
            // When vehicle fuel consumption is disabled, the excavator gets no tank and the tank
            // function never runs.
            return registrator.PrototypesDb.Add(new ExcavatorProto(id,
                Proto.CreateStr(id, name, $"Excavator with a bucket capacity of {capacity}. It cannot go under transports."),
                costs.MapToEntityCosts(registrator), 240.Seconds(), new Quantity(capacity),
                registrator.DisableVehicleFuelConsumption ? Option<FuelTankProto>.None : tank(registrator.FuelTankProtoBuilder)));
        }
    }
}
