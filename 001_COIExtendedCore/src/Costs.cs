/*
 * Builds the cost template for each entity Core adds, grouped into machines, buildings, transports
 * and vehicles. Each entry starts from Build and chains onto it a construction-parts amount, a
 * product amount, workers, maintenance or a priority. Some entries skip some of these steps. The
 * Products alias resolves to Mafi.Base.Ids.Products, so every product named here is a base-game
 * product rather than one of Core's.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Prototypes;
using Products = Mafi.Base.Ids.Products;

namespace COIExtended.Core
{
    /// <summary>
    /// Construction, worker and maintenance costs of everything Core adds. Each entry is a new
    /// template, so a data class may change the one it gets without touching the others. Costs rise
    /// with the tier of the research that unlocks the entity.
    /// </summary>
    public static class Costs
    {
        /// <summary>
        /// Build is a property, not a field: each read makes a new builder, so the settings chained
        /// for one entry never carry into the next. The entries below are also properties, so each
        /// read of one builds its template afresh.
        /// </summary>
        public static EntityCostsTpl.Builder Build => new EntityCostsTpl.Builder();

        public static class Machines
        {
            /// <summary>
            /// Cannery and CargoShipDrydock take T1 maintenance, and every other machine here takes
            /// T3. The whole number passed to Fix32.FromInt is the amount, which is 2 for Cannery.
            /// </summary>
            public static EntityCostsTpl Cannery => Build.CP2(60).Product(20, Products.Steel).Workers(4).MaintenanceT1(Fix32.FromInt(2));
            public static EntityCostsTpl DistillationT2 => Build.CP3(120).Product(80, Products.Steel).Workers(6).MaintenanceT3(Fix32.FromInt(3));
            public static EntityCostsTpl HydroCrackerT2 => Build.CP3(100).Product(60, Products.Steel).Workers(5).MaintenanceT3(Fix32.FromInt(3));
            public static EntityCostsTpl HighPressureBoiler => Build.CP3(60).Product(40, Products.Steel).Workers(3).MaintenanceT3(Fix32.FromInt(2));
            public static EntityCostsTpl SynfuelRefinery => Build.CP3(140).Product(80, Products.Steel).Workers(8).MaintenanceT3(Fix32.FromInt(4));
            public static EntityCostsTpl SynfuelGenerator => Build.CP3(80).Product(40, Products.Steel).Workers(4).MaintenanceT3(Fix32.FromInt(3));
            public static EntityCostsTpl ElectrodeSeparator => Build.CP4(60).Product(40, Products.Steel).Workers(4).MaintenanceT3(Fix32.FromInt(2));
            /// <summary>
            /// ElectrodeCoater, PowerGeneratorT3 and SatelliteAssembler pay in electronics; every
            /// other machine in this class pays in steel.
            /// </summary>
            public static EntityCostsTpl ElectrodeCoater => Build.CP4(60).Product(20, Products.Electronics3).Workers(4).MaintenanceT3(Fix32.FromInt(2));
            public static EntityCostsTpl LadleFurnace => Build.CP3(120).Product(60, Products.Steel).Workers(6).MaintenanceT3(Fix32.FromInt(3));
            public static EntityCostsTpl MultistageTurbine => Build.CP4(200).Product(120, Products.Steel).Workers(6).MaintenanceT3(Fix32.FromInt(6));
            public static EntityCostsTpl PowerGeneratorT3 => Build.CP4(160).Product(40, Products.Electronics3).Workers(4).MaintenanceT3(Fix32.FromInt(5));
            public static EntityCostsTpl SatelliteAssembler => Build.CP4(120).Product(40, Products.Electronics4).Workers(8).MaintenanceT3(Fix32.FromInt(4));
            public static EntityCostsTpl CargoShipDrydock => Build.CP3(300).Product(200, Products.Steel).Workers(12).MaintenanceT1(Fix32.FromInt(6));
            public static EntityCostsTpl FrackingWell => Build.CP3(60).Product(40, Products.Steel).Workers(4).MaintenanceT3(Fix32.FromInt(2));
        }

        public static class Buildings
        {
            /// <summary>
            /// Barrier1 and RetainingWall cost only construction parts: they have no product,
            /// workers or maintenance.
            /// </summary>
            public static EntityCostsTpl Barrier1 => Build.CP(1);
            /// <summary>
            /// The three dock tiers step up evenly: construction parts go 40, 60, 80 through CP,
            /// CP2 and CP3, workers go 2, 3, 4, and T1 maintenance goes 1, 2, 3.
            /// </summary>
            public static EntityCostsTpl FishingDock => Build.CP(40).Workers(2).MaintenanceT1(Fix32.FromInt(1));
            public static EntityCostsTpl FishingDock2 => Build.CP2(60).Workers(3).MaintenanceT1(Fix32.FromInt(2));
            public static EntityCostsTpl FishingDock3 => Build.CP3(80).Workers(4).MaintenanceT1(Fix32.FromInt(3));
            /// <summary>
            /// MaintenanceDepotT4, the cargo depots and module, FuelStationT4 and ShipyardAdvanced
            /// have workers but no maintenance call, so their templates carry no maintenance.
            /// </summary>
            public static EntityCostsTpl MaintenanceDepotT4 => Build.CP4(150).Product(60, Products.Electronics4).Workers(10);
            public static EntityCostsTpl FusionReactor => Build.CP4(600).Product(200, Products.Electronics4).Workers(40).MaintenanceT3(Fix32.FromInt(20));
            public static EntityCostsTpl ResearchLab6 => Build.CP4(300).Product(120, Products.Electronics4).Workers(24).MaintenanceT3(Fix32.FromInt(8));
            public static EntityCostsTpl CargoDepotT5 => Build.CP4(200).Product(100, Products.Steel).Workers(10);
            public static EntityCostsTpl CargoDepotT6 => Build.CP4(300).Product(150, Products.Steel).Workers(12);
            public static EntityCostsTpl CargoDepotModuleT4 => Build.CP4(60).Product(40, Products.Steel).Workers(2);
            public static EntityCostsTpl FuelStationT4 => Build.CP3(80).Product(40, Products.Steel).Workers(2);
            public static EntityCostsTpl ShipyardAdvanced => Build.CP4(300).Product(200, Products.Steel).Workers(20);
            public static EntityCostsTpl RetainingWall => Build.CP(4);
            /// <summary>
            /// SolarPanelT3 has construction parts and electronics only, with no workers or
            /// maintenance.
            /// </summary>
            public static EntityCostsTpl SolarPanelT3 => Build.CP3(20).Product(10, Products.Electronics3);
            public static EntityCostsTpl SatelliteReceiver => Build.CP4(80).Product(40, Products.Electronics3).Workers(4).MaintenanceT3(Fix32.FromInt(2));
            public static EntityCostsTpl SatelliteControlCenter => Build.CP4(120).Product(60, Products.Electronics4).Workers(8).MaintenanceT3(Fix32.FromInt(3));
        }

        public static class Transports
        {
            /// <summary>Each tier uses 10 kW more per 100 tiles than the one below: T3 uses 40.</summary>
            public static readonly Electricity ConveyorT4ElectricityPer100 = 50.Kw();

            /// <summary>
            /// The two T4 belts have identical costs. Both end with Priority(4), as does
            /// MoltenMetalChannelT2.
            /// </summary>
            public static EntityCostsTpl FlatConveyorT4 => Build.CP4(28).Product(84, Products.Rubber).MaintenanceT1(Fix32.FromInt(2)).Priority(4);
            public static EntityCostsTpl LooseMaterialConveyorT4 => Build.CP4(28).Product(84, Products.Rubber).MaintenanceT1(Fix32.FromInt(2)).Priority(4);
            public static EntityCostsTpl MoltenMetalChannelT2 => Build.CP4(20).Product(40, Products.Steel).Priority(4);
        }

        public static class Vehicles
        {
            /// <summary>
            /// Vehicles skip the CP step: their cost is a VehicleParts3 amount plus workers and
            /// maintenance. The D and H trucks are identical, while the S truck takes T3
            /// maintenance of 2 instead of T1 maintenance of 4.
            /// </summary>
            public static EntityCostsTpl LargeTruckD => Build.Product(40, Products.VehicleParts3).Workers(2).MaintenanceT1(Fix32.FromInt(4));
            public static EntityCostsTpl LargeTruckH => Build.Product(40, Products.VehicleParts3).Workers(2).MaintenanceT1(Fix32.FromInt(4));
            public static EntityCostsTpl LargeTruckS => Build.Product(40, Products.VehicleParts3).Workers(2).MaintenanceT3(Fix32.FromInt(2));
            public static EntityCostsTpl TruckT3S => Build.Product(30, Products.VehicleParts3).Workers(2).MaintenanceT3(Fix32.FromInt(2));
            public static EntityCostsTpl LargeExcavator => Build.Product(60, Products.VehicleParts3).Workers(3).MaintenanceT1(Fix32.FromInt(6));
            /// <summary>
            /// ExcavatorT3S takes T3 maintenance of 3, where LargeExcavator takes T1 maintenance of
            /// 6. The tree vehicles take T3 maintenance of 1.
            /// </summary>
            public static EntityCostsTpl ExcavatorT3S => Build.Product(45, Products.VehicleParts3).Workers(3).MaintenanceT3(Fix32.FromInt(3));
            public static EntityCostsTpl TreeHarvesterT2S => Build.Product(20, Products.VehicleParts3).Workers(1).MaintenanceT3(Fix32.FromInt(1));
            public static EntityCostsTpl TreePlanterT1S => Build.Product(12, Products.VehicleParts3).Workers(1).MaintenanceT3(Fix32.FromInt(1));
        }
    }
}
