/*
 * Registers a synfuel-powered variant of the tier-1 tree planter as a prototype and makes it
 * buildable at all three vehicle depot tiers. RegisterData first stores the localized description
 * in a field and looks up the sapling product. It then hands both to the private helper, which
 * assembles and adds the TreePlanterProto to the prototype database. Finally it attaches the
 * returned prototype to each depot.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.TreePlanters;
using Mafi.Localization;
using System;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.PathFinding;
using Mafi.Core.Roads;
using Mafi.Core.Game;

namespace COIExtended.Core.Prototypes.Vehicles {
    public class ExtraTreePlantersData : IModData {
        /// <summary>
        /// Assigned in RegisterData and read by the helper, so it must be set before the helper is
        /// called, or the prototype would get the default LocStr.
        /// </summary>
        private LocStr treePlanterDesc;

        public void RegisterData(ProtoRegistrator registrator)
        {
            // The key is the base tier-1 planter's ID plus a "__desc" suffix, so the new vehicle
            // uses that same description key.
            treePlanterDesc = Loc.Str(Mafi.Base.Ids.Vehicles.TreePlanterT1.ToString() + "__desc",
                "A machine for planting trees. Make sure it has access to saplings.");

            // GetOrThrow throws if the sapling product is absent, so this registration must run
            // after the base products exist.
            ProductProto saplingProto = registrator.PrototypesDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.TreeSapling);

            TreePlanterProto treePlanterT1S = createTreePlanterT1SynfuelVariant(registrator, saplingProto,
                Ids.Vehicles.TreePlanterT1S, Ids.Products.SynfuelLiquid, Costs.Vehicles.TreePlanterT1S,
                "Assets/Vehicles/TreePlanterT1S.prefab");

            // Each depot lookup throws if that tier is not registered, which aborts the whole
            // registration before any depot is changed.
            VehicleDepotProto t1VehicleDepot = registrator.PrototypesDb.GetOrThrow<VehicleDepotProto>(Mafi.Base.Ids.Buildings.VehiclesDepot);
            VehicleDepotProto t2VehicleDepot = registrator.PrototypesDb.GetOrThrow<VehicleDepotProto>(Mafi.Base.Ids.Buildings.VehiclesDepotT2);
            VehicleDepotProto t3VehicleDepot = registrator.PrototypesDb.GetOrThrow<VehicleDepotProto>(Mafi.Base.Ids.Buildings.VehiclesDepotT3);
            t1VehicleDepot.AddBuildableEntity(treePlanterT1S);
            t2VehicleDepot.AddBuildableEntity(treePlanterT1S);
            t3VehicleDepot.AddBuildableEntity(treePlanterT1S);
        }
        private TreePlanterProto createTreePlanterT1SynfuelVariant(ProtoRegistrator registrator, ProductProto saplingProto,
            DynamicEntityProto.ID vehicleId, ProductProto.ID fuelProductId, EntityCostsTpl costs, string prefabPath)
        {
            // Kept as a function rather than built at once, so a fuel tank is only created when
            // fuel consumption is enabled.
            Func<FuelTankProtoBuilder, FuelTankProto> createFuelTank = ExtraTrucksData.createFuelTank(vehicleId, 3.Minutes(), fuelProductId, new Quantity(12), 15.Minutes());

            // Add stores the prototype and returns it. RegisterData relies on that return value to
            // attach the same instance to the depots. When DisableVehicleFuelConsumption is set,
            // the vehicle gets no fuel tank.
            return registrator.PrototypesDb.Add(new TreePlanterProto(vehicleId, Proto.CreateStr(vehicleId, "Tree planter", treePlanterDesc), 
                RelTile3f.FromDimensionsInMeters(6.0f, 4.0f, 5.0f), costs.MapToEntityCosts(registrator), 1, 
                new DrivingData(0.8f.Tiles(), 0.6f.Tiles(), 50.Percent(), 0.06f.Tiles(), 0.08f.Tiles(), 14.Degrees(), 3f.Degrees(), 2, RelTile1f.Zero, RelTile1f.Zero), 
                new RotatingCabinDriverProto(7.Degrees(), 0.8f.Degrees(), 2.Degrees(), 2.5f.ToFix32()),
                registrator.DisableVehicleFuelConsumption ? Option<FuelTankProto>.None : createFuelTank(registrator.FuelTankProtoBuilder),
                5.Tiles(), new TreePlanterProto.Timings(Duration.FromKeyframes(400, 1.25f), Duration.FromKeyframes(45, 1.25f)), 2.Seconds(), saplingProto,
                new Quantity(8), new VehiclePathFindingParams(3.Tiles(), SteepnessPathability.S5, HeightClearancePathability.H5, 30.Percent(), RoadLaneType.WithWalls, default(ThicknessTilesF)),
                new double[] { 0.0, 0.2 }.ToImmutableArray(x => new ThicknessTilesF(x.ToFix32())), 80.Seconds(), Option.None, new TreePlanterProto.Gfx(
                    prefabPath, "Assets/Icons/TreePlanterT1S.png", RelTile2f.FromMeters(3, 3), RelTile2f.FromMeters(3, 3),
                    ImmutableArray.Create(new DynamicEntityDustParticlesSpec("Assets/Base/Vehicles/Dust/VehicleDustParticleSystem.prefab", 1.5f, RelTile3f.Zero, 50f, 0.1f.Tiles(), 0.5f)),
                    Option.None, "Assets/Base/Vehicles/ExcavatorT1/Audio/Engine.prefab", "Assets/Base/Vehicles/ExcavatorT1/Audio/Treads.prefab",
                    "base", "TrackLeft", "TrackRight", "base/hand-pivot/Bone001/Bone002/TH_hand2/TH-hand3/seeder/trees-",
                    8, 3.2f.Tiles(), 2.5f.Meters(), "Idle", "PlantingMachine")));
        }
    }
}
