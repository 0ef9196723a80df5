/*
 * Adds vehicle prototypes to the game's prototype database and retunes some existing ones.
 * RegisterData creates a "Large trucks" group and builds three large trucks, one each for diesel,
 * hydrogen and synfuel. It also builds a synfuel dump and tank pair of tier-3 haul trucks, and
 * adds all five to the tier-3 vehicle depot's buildable list. Last, it raises the capacity of four
 * existing tier-3 trucks and two excavators and rewrites their descriptions. createTruckT3 and
 * createFuelTank are shared builders: the fuel product picks the tank's size, idle use and
 * pollution output.
 */
using Mafi;
using Mafi.Base;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Factory;
using Mafi.Core.Mods;
using Mafi.Core.PathFinding;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Roads;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.Excavators;
using Mafi.Core.Vehicles.Trucks;
using System;
using static Mafi.Core.Prototypes.Proto;

namespace COIExtended.Core.Prototypes.Vehicles
{
    internal partial class ExtraTrucksData : IModData
    {
        /// <summary>
        /// Two-argument localized descriptions, keyed as the base T1 and T2 truck ids plus
        /// "__desc"; {0} is the capacity and {1} the transport height the truck can pass under.
        /// </summary>
        private readonly Mafi.Localization.LocStr2 truckT1Desc;
        private readonly Mafi.Localization.LocStr2 largeTruckDesc;

        /// <summary>
        /// Each tier triples the one below it: 20, 60, 180, 540. CAPACITY_T4 (540) is what the
        /// tier-3 haul trucks and the retuned base trucks end up carrying.
        /// </summary>
        public const int CAPACITY_T1 = 20;
        public const int CAPACITY_T2 = 3 * CAPACITY_T1;
        public const int CAPACITY_T3 = 3 * CAPACITY_T2;
        public const int CAPACITY_T4 = 3 * CAPACITY_T3;

        /// <summary>
        /// Passed to SetWasteProduct as the polluted-air output ratio: diesel gives the full
        /// amount, synfuel a third of it.
        /// </summary>
        public static readonly Percent DIESEL_POLLUTION_RATIO = Percent.Hundred;
        public static readonly Percent SYNFUEL_POLLUTION_RATIO = Percent.FromInt(33);
        /// <summary>
        /// createFuelTank scales a hydrogen tank's size by this ratio, so a requested size of 36
        /// becomes 120% of 36.
        /// </summary>
        public static readonly Percent HYDROGEN_DIESEL_ENERGY_RATIO = Percent.FromInt(120);
        public static readonly Percent SYNFUEL_DIESEL_ENERGY_RATIO = Percent.FromInt(33);

        /// <summary>
        /// Only DURATION_SCALE_T3 is used here, as the transfer duration scale of the synfuel haul
        /// trucks.
        /// </summary>
        private static readonly Fix32 DURATION_SCALE_T1 = Fix32.One;
        private static readonly Fix32 DURATION_SCALE_T2 = Fix32.Half;
        private static readonly Fix32 DURATION_SCALE_T3 = Fix32.Quarter;

        /// <summary>
        /// The truckId local is reused for both lookups, so each description's key is built from
        /// the id assigned just before it.
        /// </summary>
        public ExtraTrucksData()
        {
            DynamicEntityProto.ID truckId = Mafi.Base.Ids.Vehicles.TruckT1;
            truckT1Desc = Mafi.Localization.Loc.Str2(truckId.ToString() + "__desc", "Heavy duty pickup truck with max capacity of {0}. It can go under transports that are at height {1} or higher.", "truck description, for instance {0}=20,{1}=2");
            truckId = Mafi.Base.Ids.Vehicles.TruckT2;
            largeTruckDesc = Mafi.Localization.Loc.Str2(truckId.ToString() + "__desc", "Incredibly large truck with max capacity of {0}. It can go under transports if they are at height {1} or higher.", "vehicle description, for instance {0}=20,{1}=2");
        }

        /// <summary>
        /// Order matters: the new group must exist before the large trucks that join it are built,
        /// and the base prototypes are retuned only after the new ones are registered.
        /// </summary>
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb prototypesDb = registrator.PrototypesDb;
            // The new group is shared by the three large trucks only.
            VehicleGroupProto largeTrucksGroup = prototypesDb.Add<VehicleGroupProto>(new VehicleGroupProto(Ids.Vehicles.VehicleGroups.LargeTrucks, Proto.CreateStr(Ids.Vehicles.VehicleGroups.LargeTrucks, "Large trucks"), new VehicleGroupProto.Gfx("Assets/Vehicles/Legacy/LargeTruck.png"), false));
            // The synfuel haul trucks join the base game's existing tier-3 truck group, not the
            // new large-truck group.
            VehicleGroupProto vehicleGroup = prototypesDb.GetOrThrow<VehicleGroupProto>(Mafi.Base.Ids.VehicleGroups.TrucksT3);
            TruckProto largeTruckD = createLargeTruckForDieselOrHydrogen(registrator.TruckProtoBuilder, Ids.Vehicles.LargeTruckD.Id, Mafi.Base.Ids.Products.Diesel, Costs.Vehicles.LargeTruckD, "Assets/Vehicles/Legacy/TruckBase.prefab", "Assets/Vehicles/Legacy/LargeTruck.png", largeTrucksGroup);
            TruckProto largeTruckH = createLargeTruckForDieselOrHydrogen(registrator.TruckProtoBuilder, Ids.Vehicles.LargeTruckH.Id, Mafi.Base.Ids.Products.Hydrogen, Costs.Vehicles.LargeTruckH, "Assets/Vehicles/Legacy/LargeTruckH.prefab", "Assets/Vehicles/Legacy/LargeTruckH.png", largeTrucksGroup);
            TruckProto largeTruckS = createLargeTruckForSynfuel(registrator.TruckProtoBuilder, Ids.Vehicles.LargeTruckS.Id, Ids.Products.SynfuelLiquid, Costs.Vehicles.LargeTruckS, "Assets/Vehicles/Legacy/LargeTruckS.prefab", "Assets/Vehicles/Legacy/LargeTruckS.png", largeTrucksGroup);
            ImmutableArray<TruckProto> synfuelTrucksT3 = createTrucksT3Synfuel(registrator.TruckProtoBuilder, Ids.Vehicles.TruckT3FluidS.Id, Ids.Vehicles.TruckT3LooseS.Id, Ids.Products.SynfuelLiquid, Costs.Vehicles.TruckT3S, "Assets/Base/Vehicles/ModularTruckT3/TruckT3Base.prefab", "Assets/Base/Vehicles/ModularTruckT3/TruckT3Dump.prefab", "korba", vehicleGroup);
            VehicleDepotProto vehicleDepotProto = registrator.PrototypesDb.GetOrThrow<VehicleDepotProto>(Mafi.Base.Ids.Buildings.VehiclesDepotT3);
            vehicleDepotProto.AddBuildableEntity(largeTruckD);
            vehicleDepotProto.AddBuildableEntity(largeTruckH);
            vehicleDepotProto.AddBuildableEntity(largeTruckS);
            // The array holds the dump truck and the tank truck; both become buildable at the same
            // depot as the large trucks.
            foreach (DynamicGroundEntityProto groundEntityProto in synfuelTrucksT3)
                vehicleDepotProto.AddBuildableEntity(groundEntityProto);

            adjustMegaTrucksToT4Capacity(registrator);
        }

        /// <summary>
        /// Overwrites capacity through private setters by name on already-registered base
        /// prototypes. Trucks get CAPACITY_T4 = 540; excavators get 540 / 3 = 180. That 180 is also
        /// passed as a literal to UpdateExcavatorDescription, so the two must change together.
        /// </summary>
        private void adjustMegaTrucksToT4Capacity(ProtoRegistrator registrator)
        {
            TruckProto truckT3Fluid = registrator.PrototypesDb.GetOrThrow<TruckProto>(Mafi.Base.Ids.Vehicles.TruckT3Fluid);
            // After each capacity change the description is rebuilt, because the description text
            // carries the capacity as a fixed number.
            truckT3Fluid.SetPrivateProperty("CapacityBase", CAPACITY_T4.Quantity());
            UpdateTruckDescription(truckT3Fluid, CAPACITY_T4);
            TruckProto truckT3Loose = registrator.PrototypesDb.GetOrThrow<TruckProto>(Mafi.Base.Ids.Vehicles.TruckT3Loose);
            truckT3Loose.SetPrivateProperty("CapacityBase", CAPACITY_T4.Quantity());
            UpdateTruckDescription(truckT3Loose, CAPACITY_T4);
            TruckProto truckT3FluidH = registrator.PrototypesDb.GetOrThrow<TruckProto>(Mafi.Base.Ids.Vehicles.TruckT3FluidH);
            truckT3FluidH.SetPrivateProperty("CapacityBase", CAPACITY_T4.Quantity());
            UpdateTruckDescription(truckT3FluidH, CAPACITY_T4);
            TruckProto truckT3LooseH = registrator.PrototypesDb.GetOrThrow<TruckProto>(Mafi.Base.Ids.Vehicles.TruckT3LooseH);
            truckT3LooseH.SetPrivateProperty("CapacityBase", CAPACITY_T4.Quantity());
            UpdateTruckDescription(truckT3LooseH, CAPACITY_T4);
            ExcavatorProto excavatorT3 = registrator.PrototypesDb.GetOrThrow<ExcavatorProto>(Mafi.Base.Ids.Vehicles.ExcavatorT3);
            excavatorT3.SetPrivateProperty("Capacity", CAPACITY_T4.Quantity() / 3);
            UpdateExcavatorDescription(excavatorT3, 180);
            ExcavatorProto excavatorT3H = registrator.PrototypesDb.GetOrThrow<ExcavatorProto>(Mafi.Base.Ids.Vehicles.ExcavatorT3H);
            excavatorT3H.SetPrivateProperty("Capacity", CAPACITY_T4.Quantity() / 3);
            UpdateExcavatorDescription(excavatorT3H, 180);
        }

        /// <summary>
        /// Creates both a loose and a fluid description under the same "__desc" key, then picks the
        /// fluid text when the id string contains "Fluid". That catches both TruckT3Fluid and
        /// TruckT3FluidH. The chosen text is formatted once with the capacity and stored as an
        /// already-localized string under "__desc_formatted". The new Str keeps the truck's
        /// existing name.
        /// </summary>
        private static void UpdateTruckDescription(TruckProto truck, int newCapacity)
        {
            Mafi.Localization.LocStr1 description = Mafi.Localization.Loc.Str1($"{truck.Id}__desc", "Large hauling truck with max capacity of {0}. This type can transport only loose products (coal for instance).", "vehicle description, for instance {0}=540");
            Mafi.Localization.LocStr1 fluidDescription = Mafi.Localization.Loc.Str1($"{truck.Id}__desc", "Large hauling truck with max capacity of {0}. This type can transport only liquid or gas products.", "vehicle description, for instance {0}=540");
            Mafi.Localization.LocStr1 variantDescription = truck.Id.Value.Contains("Fluid") ? fluidDescription : description;
            // Because the text is formatted here, a later capacity change is not reflected unless
            // this method runs again.
            Mafi.Localization.LocStr locStr = Mafi.Localization.LocalizationManager.CreateAlreadyLocalizedStr($"{truck.Id}__desc_formatted", variantDescription.Format(newCapacity.ToString()).Value);
            Mafi.Core.Prototypes.Proto.Str newStr = new Mafi.Core.Prototypes.Proto.Str(truck.Strings.Name, locStr);
            truck.SetPrivateProperty("Strings", newStr);
        }

        /// <summary>
        /// Same approach as UpdateTruckDescription, with a single excavator text. The number shown
        /// is whatever newCapacity the caller passes, not read from the prototype.
        /// </summary>
        private static void UpdateExcavatorDescription(ExcavatorProto excavator, int newCapacity)
        {
            Mafi.Localization.LocStr1 description = Mafi.Localization.Loc.Str1($"{excavator.Id}__desc", "Extremely large excavator that can mine any terrain with ease. It has bucket capacity of {0}. It cannot go under transports due to its size, use ramps to cross them.", "vehicle description, for instance {0}=180");
            Mafi.Localization.LocStr locStr = Mafi.Localization.LocalizationManager.CreateAlreadyLocalizedStr($"{excavator.Id}__desc_formatted", description.Format(newCapacity.ToString()).Value);
            Mafi.Core.Prototypes.Proto.Str newStr = new Mafi.Core.Prototypes.Proto.Str(excavator.Strings.Name, locStr);
            excavator.SetPrivateProperty("Strings", newStr);
        }

        /// <summary>
        /// Sets up every property the dump and tank variants share and returns the unfinished
        /// builder state. The caller must still set the product type, add an attachment and call
        /// BuildAndAdd. Capacity is always CAPACITY_T4, and the description is formatted with that
        /// same value.
        /// </summary>
        private static TruckProtoBuilder.TruckProtoBuilderState createTruckT3(
            DynamicEntityProto.ID id,
            string title,
            Mafi.Localization.LocStr1 locStr,
            string iconPath,
          ref TruckT3Setup setup)
        {
            // The tank is 36 units with a 2-minute reserve and a 25-minute base duration. For an
            // unsupported fuel, createFuelTank throws here, before the builder is started.
            Func<FuelTankProtoBuilder, FuelTankProto> createTank =
                ExtraTrucksData.createFuelTank(id, 2.Minutes(), setup.fuelProductId, new Quantity(36), 25.Minutes());
            // The "_formatted" suffix keeps this string's key apart from the "__desc" key of the
            // unformatted text.
            Mafi.Localization.LocStr description = Mafi.Localization.LocalizationManager.CreateAlreadyLocalizedStr(id.ToString() + "_formatted", locStr.Format(ExtraTrucksData.CAPACITY_T4.ToString()).Value);
            return setup.builder.Start(title, id).Description(description).SetCosts(setup.costs).SetDurationToBuild(240.Seconds()).SetCapacity(ExtraTrucksData.CAPACITY_T4).SetCustomIconPath(iconPath).SetTransferDurationScale(ExtraTrucksData.DURATION_SCALE_T3).SetDumpingDistance(4.Tiles(), 9.Tiles()).SetSizeInMeters(12.0, 7.0, 6.0).SetWheelDiameter(3.8.Meters()).SetDrivingData(new DrivingData(0.9.Tiles(), 0.6.Tiles(), Percent.FromInt(50), 0.025.Tiles(), 0.12.Tiles(), 60.Degrees(), 25.Degrees(), 2.0.ToFix32(), 1.5.Tiles(), 1.5.Tiles(), Fix32.Zero, RelTile1f.Zero)).SetPathFindingParams(new VehiclePathFindingParams(5.Tiles(), (SteepnessPathability)8, (HeightClearancePathability)896, Percent.Hundred, (RoadLaneType)2, ThicknessTilesF.Zero)).SetDisruptionByDistance(new byte[3]
                 {
          0,
          32,
          32
                 }).SetPrefabPath(setup.prefabPath).SetTerrainContactPointsOffsets(new RelTile2f(3.0.Meters(), 2.5.Meters()), new RelTile2f(3.0.Meters(), 2.5.Meters())).SetSteeringWheelsSubmodelPaths("wheel_front_left", "wheel_front_right").SetStaticWheelsSubmodelPaths("wheel_back").SetDumpedThicknessByDistanceMeters(new float[]
                 {
          1.5f,
          1.5f,
          1.2f,
          0.8f
                 }).SetFuelTank(createTank).AddDustSource(new DynamicEntityDustParticlesSpec("Assets/Base/Vehicles/Dust/VehicleDustParticleSystem.prefab", 2.5f, new RelTile3f(0.0.ToFix32(), -1.5.ToFix32(), 0.0.ToFix32()), 50f, 0.2.Tiles(), 0.0f)).AddDustSource(new DynamicEntityDustParticlesSpec("Assets/Base/Vehicles/Dust/VehicleDustParticleSystem.prefab", 2.5f, new RelTile3f(0.0.ToFix32(), 1.5.ToFix32(), 0.0.ToFix32()), 50f, 0.2.Tiles(), 0.0f)).AddExhaustSources(setup.exhaustParticleSpec).SetEngineSound("Assets/Base/Vehicles/ModularTruckT3/Audio/Engine.prefab").SetVehicleGroup(setup.vehicleGroup);
        }

        /// <summary>
        /// Both trucks are built from one TruckT3Setup, so they share fuel, costs, prefab, exhaust
        /// and vehicle group. The dump truck is built first and comes first in the returned array.
        /// </summary>
        private ImmutableArray<TruckProto> createTrucksT3Synfuel(
          TruckProtoBuilder builder,
          DynamicEntityProto.ID fluidVehicleId,
          DynamicEntityProto.ID looseVehicleId,
          ProductProto.ID fuelProductId,
          EntityCostsTpl costs,
          string prefabPath,
          string dumpPrefabPath,
          string pileRootName,
          VehicleGroupProto vehicleGroup)
        {
            // Exhaust particles are set only when the fuel is SynfuelLiquid; any other fuel gets
            // Option None.
            TruckT3Setup setup = new TruckT3Setup() { fuelProductId = fuelProductId, builder = builder, costs = costs, prefabPath = prefabPath, vehicleGroup = vehicleGroup, exhaustParticleSpec = fuelProductId == Ids.Products.SynfuelLiquid ? new VehicleExhaustParticlesSpec(new string[1]
            {
        "Exhaust"
            },
                 18f,
                 50f,
                 150f,
                 4f,
                 6f) : Option<VehicleExhaustParticlesSpec>.None };
            // The loose description's translator hint says 150, but createTruckT3 formats it with
            // CAPACITY_T4.
            Mafi.Localization.LocStr1 looseDescription = Mafi.Localization.Loc.Str1($"{looseVehicleId}__desc", "Large hauling truck with max capacity of {0}. This type can transport only loose products (coal for instance).", "vehicle description, for instance {0}=150");
            // The tank attachment's predicate accepts only FluidProductProto products, matching
            // the fluid product type fixed on the tank truck.
            TankAttachmentProto tankAttachmentProto = new TankAttachmentProto(new ID(fluidVehicleId.ToString() + "_AttachmentTank"), x => x is Mafi.Core.Products.FluidProductProto, new TankAttachmentProto.Gfx("Assets/Base/Vehicles/ModularTruckT3/T3-tank.prefab", "icons", "T3-tank", new Mafi.ColorRgba(0.63f, 0.51f, 0.24f, 1f), Mafi.ColorRgba.DarkDarkGray), true);
            // The dump truck is limited to loose products. Its attachment uses dumpPrefabPath with
            // pile submodels found under pileRootName + "/PileSmooth".
            TruckProto dumpTruck = createTruckT3(looseVehicleId, "Haul truck (dump)", looseDescription, "Assets/Unity/Generated/Icons/Vehicle/TruckT3Loose.png", ref setup).SetFixedProductType(LooseProductProto.ProductType).AddAttachment(new DumpAttachmentProto(new ID(looseVehicleId.ToString() + "_AttachmentDump"), new DumpAttachmentProto.Gfx(dumpPrefabPath, pileRootName + "/PileSmooth", pileRootName + "/PileSmooth", LoosePileTextureParams.Default, "Main"))).BuildAndAdd();
            Mafi.Localization.LocStr1 fluidDescription = Mafi.Localization.Loc.Str1($"{fluidVehicleId}__desc", "Large hauling truck with max capacity of {0}. This type can transport only liquid or gas products.", "vehicle description, for instance {0}=150");
            // Same base setup as the dump truck, but fixed to fluid products and fitted with the
            // tank attachment.
            TruckProto tankTruck = createTruckT3(fluidVehicleId, "Haul truck (tank)", fluidDescription, "Assets/Unity/Generated/Icons/Vehicle/TruckT3Fluid.png", ref setup).SetFixedProductType(Mafi.Core.Products.FluidProductProto.ProductType).AddAttachment(tankAttachmentProto).BuildAndAdd();
            return ImmutableArray.Create<TruckProto>(dumpTruck, tankTruck);
        }

        /// <summary>
        /// Returns a delegate instead of a tank, so the tank is built when the truck builder
        /// invokes it with its FuelTankProtoBuilder. The fuel is checked immediately: diesel,
        /// hydrogen and SynfuelLiquid are supported, and anything else throws ProtoBuilderException
        /// at call time.
        /// </summary>
        public static Func<FuelTankProtoBuilder, FuelTankProto> createFuelTank(
            DynamicEntityProto.ID vehicleId,
            Duration reserve,
            ProductProto.ID fuelProductId,
            Quantity tankSize,
            Duration baseDuration)
        {
            // Diesel uses the tank size unchanged and emits polluted air at DIESEL_POLLUTION_RATIO
            // (100%).
            if (fuelProductId == Mafi.Base.Ids.Products.Diesel)
                return tb => tb.Start(vehicleId).SetReserve(reserve).SetProduct(fuelProductId, tankSize, baseDuration).SetWasteProduct(Mafi.Base.Ids.Products.PollutedAir, ExtraTrucksData.DIESEL_POLLUTION_RATIO).BuildTank();
            // Hydrogen gets no waste product; only its tank size is scaled by
            // HYDROGEN_DIESEL_ENERGY_RATIO.
            if (fuelProductId == Mafi.Base.Ids.Products.Hydrogen)
                return tb => tb.Start(vehicleId).SetReserve(reserve).SetProduct(fuelProductId, tankSize.ScaledBy(ExtraTrucksData.HYDROGEN_DIESEL_ENERGY_RATIO), baseDuration).BuildTank();
            // Synfuel alone sets an idle fuel consumption of 10%, and emits polluted air at
            // SYNFUEL_POLLUTION_RATIO (33%).
            if (fuelProductId == Ids.Products.SynfuelLiquid)
                return tb => tb.Start(vehicleId).SetReserve(reserve).SetIdleFuelConsumption(Percent.FromInt(10)).SetProduct(fuelProductId, tankSize, baseDuration).SetWasteProduct(Mafi.Base.Ids.Products.PollutedAir, ExtraTrucksData.SYNFUEL_POLLUTION_RATIO).BuildTank();
            throw new ProtoBuilderException($"Unknown fuel '{fuelProductId}'");
        }

        /// <summary>
        /// Carries the per-fuel values createTrucksT3Synfuel hands to both createTruckT3 calls.
        /// Only builder, costs, prefabPath, fuelProductId, exhaustParticleSpec and vehicleGroup are
        /// read, so id, title and icon come in as separate arguments.
        /// </summary>
        private struct TruckT3Setup
        {
            public ProductProto.ID fuelProductId;
            public TruckProtoBuilder builder;
            public EntityCostsTpl costs;
            public string prefabPath;
            public Option<VehicleExhaustParticlesSpec> exhaustParticleSpec;
            public VehicleGroupProto vehicleGroup;
        }
    }
}
