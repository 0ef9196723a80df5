/*
 * Defines the Logistics mod and its supporting data. Constructing the mod creates its Harmony
 * instance and immediately applies the log error suppression patch. Initialize later applies the
 * InspectorManagerPatch category using that same instance, so it depends on the constructor having
 * run first. RegisterPrototypes hands four data classes to the registrator by type. Costs and Ids
 * hold cost templates and prototype IDs for use elsewhere, and LogisticsConsoleCommands unlocks
 * the universal products sink and source.
 */
using COIExtended.Logistics.HarmonyPatches;
using COIExtended.Logistics.Prototypes;
using HarmonyLib;
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Console;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Game;
using Mafi.Core.Mods;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using static Mafi.Base.Ids;
using static Mafi.Base.Ids.Products;
using static Mafi.Base.EntityCostsBuilderExtensions;
using static Mafi.ElectricityExtensions;
using System;

namespace COIExtended.Logistics {
    public sealed class Logistics : IMod {
        /// <summary>
        /// Assigned in the constructor and shared by LogErrorSuppressor.ApplyPatch and Initialize,
        /// so every patch this mod applies is registered under the "COIExtended.Logistics" id.
        /// </summary>
        public HarmonyLib.Harmony HarmonyInstance;

        /// <summary>
        /// The category string must exactly match the HarmonyPatchCategory attribute on
        /// InspectorsManagerPatch, or that prefix is never found.
        /// </summary>
        public void Initialize(DependencyResolver resolver, bool gameWasLoaded) {
            HarmonyInstance.PatchCategory("InspectorManagerPatch");
        }

        public string Name { get; } = "COIExtended-Logistics";
        public int Version => 107;
        /// <summary>
        /// Set explicitly to false in the constructor.
        /// </summary>
        public bool IsUiOnly { get; }
        /// <summary>
        /// Never assigned, so it keeps the default value of Option&lt;IConfig&gt;.
        /// </summary>
        public Option<IConfig> ModConfig { get; }

        /// <summary>
        /// The constructor body does not use the coreMod and baseMod parameters. The suppression
        /// patch is applied here rather than in Initialize, so it takes effect before any later mod
        /// callback.
        /// </summary>
        public Logistics(CoreMod coreMod, BaseMod baseMod) {
            IsUiOnly = false;
            HarmonyInstance = new HarmonyLib.Harmony("COIExtended.Logistics");
            LogErrorSuppressor.ApplyPatch(HarmonyInstance);
        }

        /// <summary>
        /// Registers each data class by type only; the registrator supplies the instances.
        /// </summary>
        public void RegisterPrototypes(ProtoRegistrator registrator) {
            registrator.RegisterData<TransportsData>();
            registrator.RegisterData<TrainsData>();
            registrator.RegisterData<TrainResearchData>();
            registrator.RegisterData<RoadwayData>();
        }

        /// <summary>
        /// Left empty, so the mod adds no dependencies through this callback.
        /// </summary>
        public void RegisterDependencies(DependencyResolverBuilder depBuilder, ProtosDb protosDb, bool gameWasLoaded) {

        }

        public void EarlyInit(DependencyResolver resolver) {

        }

        /// <summary>
        /// Build is a property that returns a new builder on every access. Each cost template below
        /// therefore starts from an empty builder, and chains never share state.
        /// </summary>
        public static class Costs {
            public static EntityCostsTpl.Builder Build => new EntityCostsTpl.Builder();

            public static class Trains {
                /// <summary>
                /// A new builder on each read: 80 VehicleParts2, 40 steel, two workers, priority 0,
                /// and a maintenance of 7 converted through Fix32.FromInt.
                /// </summary>
                public static EntityCostsTpl LocomotiveT1Hydrogen => Build
                    .Product(80, VehicleParts2)
                    .Steel(40)
                    .Workers(2)
                    .Priority(0)
                    .MaintenanceT1(Fix32.FromInt(7));
                public static EntityCostsTpl TrainStationFuelHydrogen => Build
                    .CP3(20)
                    .Workers(1);
            }

            public static class Transports {
                /// <summary>
                /// Passed as the second argument to every conveyor and pipe maintenance call below,
                /// including the MaintenanceT1Early call used by Pipe.
                /// </summary>
                private static readonly int EXTRA_BUFFER_MONTHS = 32;

                /// <summary>
                /// Electricity rises by 10 kW per tier, from 20 kW at T1 to 50 kW at T4.
                /// </summary>
                public static readonly Electricity ConveyorT1ElectricityPer100 = ElectricityExtensions.Kw(20);
                public static readonly Electricity ConveyorT2ElectricityPer100 = ElectricityExtensions.Kw(30);
                public static readonly Electricity ConveyorT3ElectricityPer100 = ElectricityExtensions.Kw(40);
                public static readonly Electricity ConveyorT4ElectricityPer100 = ElectricityExtensions.Kw(50);
                /// <summary>
                /// Conveyor maintenance rises by 0.5 per tier (0.5, 1.0, 1.5, 2.0). Pipe
                /// maintenance rises by 0.2 per tier (0.2, 0.4, 0.6, 0.8).
                /// </summary>
                public static readonly double ConveyorMaintenancePer100T1 = 0.5;
                public static readonly double ConveyorMaintenancePer100T2 = 1.0;
                public static readonly double ConveyorMaintenancePer100T3 = 1.5;
                public static readonly double ConveyorMaintenancePer100T4 = 2.0;
                public static readonly double PipeMaintenancePer100T1 = 0.2;
                public static readonly double PipeMaintenancePer100T2 = 0.4;
                public static readonly double PipeMaintenancePer100T3 = 0.6;
                public static readonly double PipeMaintenancePer100T4 = 0.8;

                /// <summary>
                /// Flat and loose conveyors have identical costs at each tier. T1 is CP2 28 plus 28
                /// rubber, T2 is CP3 28 plus 56 rubber, T3 is CP3 56 plus 84 rubber, and T4 raises
                /// only the CP level to CP4 56 with the same 84 rubber.
                /// </summary>
                public static EntityCostsTpl FlatConveyorT1 => Build
                    .CP2(28).Product(28, Rubber)
                    .MaintenanceT1(ConveyorMaintenancePer100T1, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl FlatConveyorT2 => Build
                    .CP3(28).Product(56, Rubber)
                    .MaintenanceT1(ConveyorMaintenancePer100T2, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl FlatConveyorT3 => Build
                    .CP3(56).Product(84, Rubber)
                    .MaintenanceT1(ConveyorMaintenancePer100T3, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl FlatConveyorT4 => Build
                    .CP4(56).Product(84, Rubber)
                    .MaintenanceT1(ConveyorMaintenancePer100T4, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl LooseConveyorT1 => Build
                    .CP2(28).Product(28, Rubber)
                    .MaintenanceT1(ConveyorMaintenancePer100T1, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl LooseConveyorT2 => Build
                    .CP3(28).Product(56, Rubber)
                    .MaintenanceT1(ConveyorMaintenancePer100T2, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl LooseConveyorT3 => Build
                    .CP3(56).Product(84, Rubber)
                    .MaintenanceT1(ConveyorMaintenancePer100T3, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl LooseConveyorT4 => Build
                    .CP4(56).Product(84, Rubber)
                    .MaintenanceT1(ConveyorMaintenancePer100T4, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                /// <summary>
                /// The first pipe tier is the only template here that uses MaintenanceT1Early. The
                /// other pipe tiers use MaintenanceT1.
                /// </summary>
                public static EntityCostsTpl Pipe => Build
                    .CP(28)
                    .MaintenanceT1Early(PipeMaintenancePer100T1, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl PipeT2 => Build
                    .CP2(28)
                    .MaintenanceT1(PipeMaintenancePer100T2, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                public static EntityCostsTpl PipeT3 => Build
                    .CP3(28)
                    .MaintenanceT1(PipeMaintenancePer100T3, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                /// <summary>
                /// The top pipe tier is the only pipe that also costs a product, 70 steel, on top
                /// of CP3 42.
                /// </summary>
                public static EntityCostsTpl PipeT4 => Build
                    .CP3(42).Product(70, Steel)
                    .MaintenanceT1(PipeMaintenancePer100T4, EXTRA_BUFFER_MONTHS)
                    .Priority(4);

                /// <summary>
                /// Neither molten metal channel tier calls a maintenance method.
                /// </summary>
                public static EntityCostsTpl MoltenMetalChannel => Build
                    .CP(28)
                    .Priority(4);

                public static EntityCostsTpl MoltenMetalChannelT2 => Build
                    .CP2(28)
                    .Priority(4);

                /// <summary>
                /// Shaft sets only a CP cost, with no priority call.
                /// </summary>
                public static EntityCostsTpl Shaft => Build
                    .CP(28);

                /// <summary>
                /// All four zippers cost CP2 8 with priority 4. The sorters below cost CP2 12.
                /// </summary>
                public static EntityCostsTpl FlatZipper => Build
                    .CP2(8)
                    .Priority(4);

                public static EntityCostsTpl LooseZipper => Build
                    .CP2(8)
                    .Priority(4);

                public static EntityCostsTpl FluidZipper => Build
                    .CP2(8)
                    .Priority(4);

                public static EntityCostsTpl MoltenZipper => Build
                    .CP2(8)
                    .Priority(4);

                public static EntityCostsTpl FlatSorter => Build
                    .CP2(12)
                    .Priority(4);

                public static EntityCostsTpl LooseSorter => Build
                    .CP2(12)
                    .Priority(4);

                public static EntityCostsTpl FluidSorter => Build
                    .CP2(12)
                    .Priority(4);

                /// <summary>
                /// The lift has two separate templates, a base of CP2 6 and a per-height-delta
                /// entry of CP2 2. This class does not combine them.
                /// </summary>
                public static EntityCostsTpl LiftBase => Build
                    .CP2(6)
                    .Priority(4);

                public static EntityCostsTpl LiftPerHeightDelta => Build
                    .CP2(2);
            }
        }

        public static class IdsCore {
            public static class Transports {
                /// <summary>
                /// Builds the ID by prefixing the shape ID's value, so a shape whose value is
                /// "Flat" gives "Counter_Flat".
                /// </summary>
                public static StaticEntityProto.ID GetCounterIdFor(IoPortShapeProto.ID shapeId) => new StaticEntityProto.ID("Counter_" + shapeId.Value);
            }
        }
    }

    /// <summary>
    /// In this namespace, this class hides the type name of Mafi.Base.Ids. Names it does not
    /// declare, such as Buildings below, still resolve through the using static of Mafi.Base.Ids.
    /// </summary>
    public static class Ids {
        public static class Transports {
            public static readonly StaticEntityProto.ID FlatConveyorT4 = new StaticEntityProto.ID("FlatConveyorT4");
            public static readonly StaticEntityProto.ID LooseMaterialConveyorT4 = new StaticEntityProto.ID("LooseMaterialConveyorT4");
            public static readonly StaticEntityProto.ID MoltenMetalChannelT2 = new StaticEntityProto.ID("MoltenMetalChannelT2");
        }

        public static class Trains {
            public static readonly EntityProto.ID LocomotiveT1Hydrogen = new EntityProto.ID("LocomotiveT1Hydrogen");
        }

        public static class TrainTracks {
            public static readonly StaticEntityProto.ID TrainStationFuelHydrogen = new StaticEntityProto.ID("TrainStationFuelHydrogen");
        }

        public static class Research {
            public static readonly ResearchNodeProto.ID ConveyorBeltsT4 = new ResearchNodeProto.ID("ConveyorBeltsT4");
        }

        public static class Roads {
            public static readonly StaticEntityProto.ID RoadSegmentSmall = new StaticEntityProto.ID("RoadSegmentSmall");
            public static readonly StaticEntityProto.ID RoadSegmentSmallEntrance = new StaticEntityProto.ID("RoadSegmentSmallEntrance");
            public static readonly StaticEntityProto.ID RoadSegmentSmallConnector = new StaticEntityProto.ID("RoadSegmentSmallConnector");
            public static readonly StaticEntityProto.ID RoadSegmentLarge = new StaticEntityProto.ID("RoadSegmentLarge");
            public static readonly StaticEntityProto.ID RoadSegmentLargeEntrance = new StaticEntityProto.ID("RoadSegmentLargeEntrance");
            public static readonly StaticEntityProto.ID RoadSegmentLargeConnector = new StaticEntityProto.ID("RoadSegmentLargeConnector");
            public static readonly StaticEntityProto.ID RoadSegmentTest = new StaticEntityProto.ID("RoadSegmentTest");
            public static readonly StaticEntityProto.ID RoadRampTest = new StaticEntityProto.ID("RoadRampTest");
        }
    }

    /// <summary>
    /// Registered with the dependency resolver as its own type, so its constructor runs when the
    /// resolver builds it.
    /// </summary>
    [GlobalDependency(RegistrationMode.AsSelf)]
    class LogisticsConsoleCommands {
        private readonly UnlockedProtosDb m_unlockedProtosDb;
        private readonly ProtosDb m_protosDb;

        /// <summary>
        /// The constructor unlocks the sink and source as soon as the resolver creates the object.
        /// Each unlock happens only if ProtosDb returns a prototype for that ID; a missing one is
        /// skipped.
        /// </summary>
        internal LogisticsConsoleCommands(UnlockedProtosDb unlockedProtosDb, ProtosDb protosDb) {
            m_unlockedProtosDb = unlockedProtosDb;
            m_protosDb = protosDb;

            if (m_protosDb.Get<Proto>(Buildings.UniversalProductsSink).ValueOrNull is Proto sinkProto) {
                m_unlockedProtosDb.Unlock(sinkProto);
            }
            if (m_protosDb.Get<Proto>(Buildings.UniversalProductsSource).ValueOrNull is Proto sourceProto) {
                m_unlockedProtosDb.Unlock(sourceProto);
            }
        }

        /// <summary>
        /// Exposed as a console command that repeats both unlocks. Unlike the constructor, it reads
        /// Value directly instead of checking for a missing prototype first.
        /// </summary>
        [ConsoleCommand]
        public void UnlockLogistics() {
            Proto sinkProto = m_protosDb.Get<Proto>(Buildings.UniversalProductsSink).Value;
            m_unlockedProtosDb.Unlock(sinkProto);
            Proto sourceProto = m_protosDb.Get<Proto>(Buildings.UniversalProductsSource).Value;
            m_unlockedProtosDb.Unlock(sourceProto);
        }
    }
}
