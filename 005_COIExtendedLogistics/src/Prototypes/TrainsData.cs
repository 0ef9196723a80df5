/*
 * Scales the base game's cargo wagons and train station modules by one shared percentage during
 * mod data registration. RegisterData hands the registrator's prototype database to
 * makeAdjustmentsToExistingTrains, which looks up three wagon and three station prototypes by id
 * and rewrites their size fields through the Universal property helpers.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Trains;
using COIExtended.Logistics.Extensions;
using Mafi.Base;
using Mafi.Base.Prototypes.Trains;

namespace COIExtended.Logistics.Prototypes
{
    public class TrainsData : IModData
    {
        public static readonly Fix32 ROLLING_RESISTANCE_C_T1 = 4.ToFix32Unchecked();
        public static readonly Fix32 ROLLING_RESISTANCE_C_T2 = 6.ToFix32Unchecked();
        public static readonly Percent HYDROGEN_POLLUTION_RATIO = 0.Percent();
        public static readonly Percent WAGON_CAPACITY_MULTIPLIER = 250.Percent();

        public void RegisterData(ProtoRegistrator registrator)
        {
            makeAdjustmentsToExistingTrains(registrator);
        }

        public void makeAdjustmentsToExistingTrains(ProtoRegistrator registrator)
        {
            ProtosDb prototypesDb = registrator.PrototypesDb;

            // Wagons and stations get the same multiplier so they stay in step; at 250%, a
            // capacity of 40 becomes 100.
            applyWagonCapacityMultiplier(Mafi.Base.Ids.Trains.WagonT1Unit, WAGON_CAPACITY_MULTIPLIER, prototypesDb);
            applyWagonCapacityMultiplier(Mafi.Base.Ids.Trains.WagonT1Fluid, WAGON_CAPACITY_MULTIPLIER, prototypesDb);
            applyWagonCapacityMultiplier(Mafi.Base.Ids.Trains.WagonT1Loose, WAGON_CAPACITY_MULTIPLIER, prototypesDb);
            applyStationCapacityMultiplier(Mafi.Base.Ids.TrainTracks.TrainStationUnit, WAGON_CAPACITY_MULTIPLIER, prototypesDb);
            applyStationCapacityMultiplier(Mafi.Base.Ids.TrainTracks.TrainStationFluid, WAGON_CAPACITY_MULTIPLIER, prototypesDb);
            applyStationCapacityMultiplier(Mafi.Base.Ids.TrainTracks.TrainStationLoose, WAGON_CAPACITY_MULTIPLIER, prototypesDb);
        }

        public void applyWagonCapacityMultiplier(EntityProto.ID wagonId, Percent multiplier, ProtosDb db)
        {
            // GetOrThrow requires the wagon prototype to be registered already, so this must run
            // after the base trains exist.
            var wagon = db.GetOrThrow<CargoWagonProto>(wagonId);

            Quantity newCapacity = new Quantity(wagon.Capacity.Value).ScaledBy(multiplier);
            // The base capacity is read and scaled on its own instead of being copied from
            // Capacity, so each keeps its own original value times the multiplier.
            Quantity newBaseCapacity = wagon.UniversalGetPrivatePropertyDeep<Quantity>("m_baseCapacity").ScaledBy(multiplier);
            // A zero or negative result only logs a warning; both values are still written below.
            if (newBaseCapacity.IsNotPositive)
            {
                Log.Warning("Base capacity is not a positive number.");
            }
            wagon.UniversalSetPrivateProperty("Capacity", newCapacity);
            wagon.UniversalSetPrivateProperty("m_baseCapacity", newBaseCapacity);
        }

        public void applyStationCapacityMultiplier(EntityProto.ID stationId, Percent multiplier, ProtosDb db)
        {
            var station = db.GetOrThrow<TrainStationModuleProto>(stationId);
			
			var newCapacity = new Quantity(station.Capacity.Value).ScaledBy(multiplier);
            station.UniversalSetPrivateProperty("Capacity", newCapacity);
			
			// The station's transfer quantity is scaled along with its capacity.
			var newTransferQuantity = new Quantity(station.TransferQuantity.Value).ScaledBy(multiplier);
            station.UniversalSetPrivateProperty("TransferQuantity", newTransferQuantity);
        }
    }
}
