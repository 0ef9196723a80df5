using System;
using Mafi;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.Trucks;

namespace COIExtended.Core.Prototypes.Vehicles
{
    internal partial class ExtraTrucksData
    {
        /// <summary>Height of the transports that the large trucks fit under.</summary>
        private const int LARGE_TRUCK_CLEARANCE = 3;

        private static readonly Duration LARGE_TRUCK_BUILD_DURATION = 180.Seconds();

        /// <summary>
        /// A large truck that takes any product, with a diesel or hydrogen tank (the tank helper
        /// sizes the hydrogen tank by its energy ratio).
        /// </summary>
        private TruckProto createLargeTruckForDieselOrHydrogen(TruckProtoBuilder builder, DynamicEntityProto.ID id, ProductProto.ID fuelProductId,
            EntityCostsTpl costs, string prefabPath, string iconPath, VehicleGroupProto vehicleGroup)
            => createLargeTruck(builder, id, costs, prefabPath, iconPath, vehicleGroup,
                createFuelTank(id, 2.Minutes(), fuelProductId, new Quantity(24), 20.Minutes()));

        /// <summary>
        /// The synfuel large truck: synfuel holds more energy than diesel, so the same running time
        /// needs a tank of SYNFUEL_DIESEL_ENERGY_RATIO of the diesel one.
        /// </summary>
        private TruckProto createLargeTruckForSynfuel(TruckProtoBuilder builder, DynamicEntityProto.ID id, ProductProto.ID fuelProductId,
            EntityCostsTpl costs, string prefabPath, string iconPath, VehicleGroupProto vehicleGroup)
            => createLargeTruck(builder, id, costs, prefabPath, iconPath, vehicleGroup,
                createFuelTank(id, 2.Minutes(), fuelProductId, new Quantity(24).ScaledBy(SYNFUEL_DIESEL_ENERGY_RATIO), 20.Minutes()));

        private TruckProto createLargeTruck(TruckProtoBuilder builder, DynamicEntityProto.ID id, EntityCostsTpl costs, string prefabPath,
            string iconPath, VehicleGroupProto vehicleGroup, Func<FuelTankProtoBuilder, FuelTankProto> fuelTank)
        {
            Mafi.Localization.LocStr description = Mafi.Localization.LocalizationManager.CreateAlreadyLocalizedStr(
                id + "__desc_formatted", largeTruckDesc.Format(CAPACITY_T3.ToString(), LARGE_TRUCK_CLEARANCE.ToString()).Value);
            return builder.Start("Large truck", id)
                .Description(description)
                .SetCosts(costs)
                .SetDurationToBuild(LARGE_TRUCK_BUILD_DURATION)
                .SetCapacity(CAPACITY_T3)
                .SetTransferDurationScale(DURATION_SCALE_T2)
                .SetPrefabPath(prefabPath)
                .SetCustomIconPath(iconPath)
                .SetFuelTank(fuelTank)
                .SetVehicleGroup(vehicleGroup)
                .BuildAndAdd();
        }
    }
}
