/*
 * Plugs the mod into the game's mod interface and adds two helper sets used by its prototype code.
 * The constructor stores the manifest and settings and creates one process-wide Harmony manager
 * with no patches applied. RegisterPrototypes then applies the named patch categories and
 * registers products and the many data classes. RegisterDependencies makes LoadedSaveManager
 * resolvable so that Initialize can use it to read saved settings when a save is loaded. The
 * static extension classes scale entity costs with separate construction, worker and maintenance
 * multipliers, and pick a random subset of a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi;
using Mafi.Base.Prototypes.Machines;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Game;
using Mafi.Core.Mods;
using Mafi.Core.Maintenance;
using Mafi.Core.Prototypes;
using Mafi.Localization;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Products;
using Mafi.Core.Modding;
using Mafi.Core.Economy;
using COIExtended.Core.UserSettings;
using COIExtended.Core.SavedGames;
using COIExtended.Core.Harmony;
using COIExtended.Core.Prototypes.World.VariableMineEntity;
using COIExtended.Core.Prototypes.World;
using COIExtended.Core.Prototypes;
using COIExtended.Core.Prototypes.Buildings;
using COIExtended.Core.Prototypes.Trains;
using COIExtended.Core.Prototypes.Transports;
using COIExtended.Core.Prototypes.Machines;
using COIExtended.Core.Research;
using COIExtended.Core.Prototypes.Settlement;
using COIExtended.Core.Prototypes.Vehicles;
using COIExtended.Core.Prototypes.Buildings.ResearchLabs;
using COIExtended.Core.Prototypes.Products;
using COIExtended.Core.Prototypes.Buildings.FusionReactor;
using COIExtended.Core.Prototypes.Cargo;
using COIExtended.Core.Prototypes.Buildings.SatelliteReceiver;
using COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

namespace COIExtended.Core
{
    public sealed class CoreModExtended : IMod, IDisposable
    {
        /// <summary>
        /// Static, so it outlives each mod instance; the constructor creates it only while it is
        /// still null, so a second construction reuses the same manager and its applied patches.
        /// </summary>
        public static HarmonyManager HarmonyManager { get; private set; } = null;

        
        public string Name => "COIExtended-Core";
        public int Version => 117;
        public bool IsUiOnly => false;
        /// <summary>
        /// Exposes the settings object passed to the constructor, wrapped as an option of the
        /// interface type.
        /// </summary>
        public Option<IConfig> ModConfig => Config.SomeOption<IConfig>(); 

        public ModSettingsConfig Config { get; }

        public ModManifest Manifest { get; }

        public ModJsonConfig JsonConfig { get; }

        public void Dispose () { }

        public void MigrateJsonConfig(VersionSlim version, Dict<string, object> dict) { }

        //CONSTRUCTOR
        public CoreModExtended(ModManifest manifest,  ModSettingsConfig config)
        {
            Manifest = manifest;
            JsonConfig = new ModJsonConfig(this);
            Config = config;
            //createempty the harmonyinstance but don't apply any patches yet
            if (HarmonyManager == null)
                HarmonyManager = new HarmonyManager("COIExtendedMain");
        }
        // EXECUTION OF CODE

        public void Initialize(DependencyResolver resolver, bool gameWasLoaded)
        {
            // Runs only for a loaded save; a new game keeps the settings passed to the
            // constructor. LoadedSaveManager can be resolved here because RegisterDependencies
            // registered it.
            if (gameWasLoaded)
            {
                var manager = resolver.Resolve<LoadedSaveManager>();
                manager.LoadConfig(Config);
                // A LoadedSaveVersion of 0 is logged as "NewGame" instead of the number.
                Log.Info($"Loaded saved game from mod version {(Config.LoadedSaveVersion == 0 ? "NewGame" : Config.LoadedSaveVersion.ToString())}");
            }
        }

        public void RegisterPrototypes(ProtoRegistrator registrator)
        {

            // Patches are applied here, not in the constructor, so the manager created there stays
            // empty until prototype registration; each call names one patch category.
            HarmonyManager.TryPatchCategory("NewGameWindowPatch");
            HarmonyManager.TryPatchCategory("OverclockingPatches");
            HarmonyManager.TryPatchCategory("ShipyardOutputPatch");
            HarmonyManager.TryPatchCategory("InspectorManagerPatch");
            HarmonyManager.TryPatchCategory("MachineProtoBuilderPatch");
            HarmonyManager.TryPatchCategory("ConfigPatches");
            HarmonyManager.TryPatchCategory("ContractsTabPatch");
            HarmonyManager.TryPatchCategory("WorldMapViewPatch");
            HarmonyManager.TryPatchCategory("OrbitManagerPatch");
            HarmonyManager.TryPatchCategory("VariableMinePatches");
            HarmonyManager.TryPatchCategory("WellPumpInputCheckPatch");
            HarmonyManager.TryPatchCategory("FusionReactorThroughput");
            HarmonyManager.TryPatchCategory("SettingsWindowPatch");
            HarmonyManager.TryPatchCategory("MapEditorModPersistence");
            HarmonyManager.TryPatchCategory("LocationPinColorPatch");
            HarmonyManager.TryPatchCategory("LiftThroughputPatch");
            HarmonyManager.TryPatchCategory("CompactResearchTreePatch");

            // Products are registered first, ahead of every data class below.
            registrator.RegisterAllProducts();
            
            // Called before the RegisterData calls that follow, so its effect is already in place
            // while they run.
            LocalizationManager.IgnoreDuplicates();

            registrator.RegisterData<ExtraGroundResources>();
            registrator.RegisterData<ExtraTerrainMaterialsData>();
            registrator.RegisterData<VariableMineEntityData>();
            registrator.RegisterData<ExtraTechnologyData>();
            registrator.RegisterData<VirtualData>();
            registrator.RegisterData<IslandGraphicsData>();
            registrator.RegisterData<ExtraTradesAndContractsData>();
            registrator.RegisterData<LocationsData>();
            registrator.RegisterData<FleetData>();
            registrator.RegisterData<DrydockData>();
            registrator.RegisterData<ExtraBarriersData>();
            registrator.RegisterData<ExtraRetainingWallsData>();
            registrator.RegisterData<ExtraSettlementDecorationsData>();
            registrator.RegisterData<ExtraSolarPanelsData>();
            registrator.RegisterData<ExtraTransportsData>();
            registrator.RegisterData<ExtraLogisticsData>();
            registrator.RegisterData<ExtraTrainsData>();
            registrator.RegisterData<ExtraShipyardData>();
            registrator.RegisterData<FleetResearchData>();
            registrator.RegisterData<WallsAndBarriersResearchData>();
            registrator.RegisterData<TransportsResearchData>();
            registrator.RegisterData<ExtraFoodData>();
            registrator.RegisterData<FishFarmsData>();
            registrator.RegisterData<CanneryData>();
            registrator.RegisterData<FishingDockResearch>();
            registrator.RegisterData<OverclockingResearchData>();
            registrator.RegisterData<ExtraDistillationData>();
            registrator.RegisterData<SynfuelData>();
            registrator.RegisterData<BoilersData>();
            registrator.RegisterData<ExtraLocomotivesData>();
            registrator.RegisterData<ExtraTrainStationsData>();
            registrator.RegisterData<ExtraTrucksData>();
            registrator.RegisterData<ExtraTreeHarvestersData>();
            registrator.RegisterData<ExtraTreePlantersData>();
            registrator.RegisterData<ExtraExcavatorsData>();
            registrator.RegisterData<ExtraRocketsData>();
            registrator.RegisterData<ExtraCrackingUnitData>();
            registrator.RegisterData<SynfuelResearchData>();
            registrator.RegisterData<ExtraFuelStationsData>();
            registrator.RegisterData<ExtraCargoDepotsData>();
            registrator.RegisterData<ExtraCargoShipsData>();
            registrator.RegisterData<ExtraCargoDockResearch>();
            registrator.RegisterData<FuelStationsResearch>();
            registrator.RegisterData<ExtraVehiclesResearch>();
            registrator.RegisterData<SuperDistillationResearch>();
            registrator.RegisterData<ExtraResearchLabsData>();
            registrator.RegisterData<ResearchLabData>();
            registrator.RegisterData<ExtraTurbinesData>();
            registrator.RegisterData<ElectrodeMachinesData>();
            registrator.RegisterData<SatelliteAssemblerData>();
            registrator.RegisterData<ExtraFurnacesData>();
            registrator.RegisterData<LithiumRecipeData>();
            registrator.RegisterData<FusionReactorData>();
            registrator.RegisterData<SatelliteReceiverData>();
            registrator.RegisterData<SatelliteControlCenterData>();
            registrator.RegisterData<ExtraMaintenanceDepotsData>();
            registrator.RegisterData<LithiumResearchData>();
            registrator.RegisterData<FrackingResearchData>();
            // The three node-adjustment classes are registered after the research data classes
            // above.
            registrator.RegisterData<NodePositionAdjustmentsData>();
            registrator.RegisterData<NodeParentAdjustmentsData>();
            registrator.RegisterData<NodeNameAdjustmentsData>();
            registrator.RegisterData<FluidProductsColorData>();

            // User-settings modifications are the last data class registered.
            registrator.RegisterData<UserSettingsModificationsData>();

            

        }

        public void RegisterDependencies(DependencyResolverBuilder depBuilder, ProtosDb protosDb, bool gameWasLoaded)
        {
            // Registers LoadedSaveManager as its own type, which is the type Initialize resolves.
            depBuilder.RegisterDependency<LoadedSaveManager>().AsSelf();
        }

        public void EarlyInit(DependencyResolver resolver) { }
    }

    /// <summary>
    /// Converts an EntityCostsTpl into EntityCosts with each cost part scaled separately.
    /// </summary>
    public static class EntityCostsTplExtensions
    {
        /// <summary>
        /// Splits the construction multiplier into a whole-number part, which multiplies the
        /// template's product counts before mapping, and a leftover fraction, which scales the
        /// mapped asset value. For 2.4, counts are doubled and the mapped cost is then scaled by
        /// 2.4 / 2 = 1.2. Workers are scaled and rounded, and maintenance is scaled when its
        /// product is not phantom. A multiplier near 1 leaves its part as mapped.
        /// </summary>
        public static EntityCosts MapWithMultipliers(this EntityCostsTpl template, ProtoRegistrator registrator,
                   float constructionMultiplier = 1.0f,
                   float workersMultiplier = 1.0f,
                   float maintenanceMultiplier = 1.0f)
        {
            var protosDb = registrator.PrototypesDb;
            EntityCostsTpl updatedCosts = template;
            EntityCosts mappedCost;
            AssetValue constructionCost;
            int workers;
            MaintenanceCosts maintenance;
            // IsNear(1f) treats values close to 1 as no change, so the template is mapped
            // unaltered.
            if (!constructionMultiplier.IsNear(1f))
            {
                var intConstructionMultiplier = constructionMultiplier.RoundToInt();
                // A multiplier that rounds to 0 or below, such as 0.4, leaves product counts
                // untouched; the fraction step below then applies the whole multiplier.
                if (intConstructionMultiplier > 0)
                {
                    updatedCosts = template.MultiplyProductCounts(intConstructionMultiplier);
                }
            }

            mappedCost = updatedCosts.MapToEntityCosts(registrator);

            constructionCost = mappedCost.BaseConstructionCost;
            if (!constructionMultiplier.IsNear(1f))
            {
                var intConstructionMultiplier = constructionMultiplier.RoundToInt();
                // With 2.4 the integer part 2 gives a remainder of 1.2; with 0.4 the integer part
                // 0 leaves the remainder at 0.4. A multiplier that divides evenly, such as 3,
                // gives 1 and skips the scaling below.
                float remainingConstructionMultiplier = intConstructionMultiplier > 0 ? constructionMultiplier / intConstructionMultiplier : constructionMultiplier;
                if (!remainingConstructionMultiplier.IsNear(1f))
                {
                    // The remainder becomes a percentage of the base construction cost, so 1.2
                    // applies 120%.
                    constructionCost = mappedCost.BaseConstructionCost.Apply(Percent.FromFloat(remainingConstructionMultiplier));
                }
            }

            // For example, 3 workers with a 1.5 multiplier give 4.5, which RoundToInt turns into a
            // whole worker count.
            workers = workersMultiplier.IsNear(1f) ? mappedCost.Workers : (mappedCost.Workers * workersMultiplier).RoundToInt();
            maintenance = mappedCost.Maintenance;
            // Maintenance with a phantom product stays as mapped, whatever the multiplier.
            if (!maintenanceMultiplier.IsNear(1f)
                && !mappedCost.Maintenance.Product.IsPhantom)
            {
                Percent mPercent = Percent.FromFloat(maintenanceMultiplier);
                PartialQuantity maintenancePerMonth = mappedCost.Maintenance.MaintenancePerMonth.ScaledBy(mPercent);
                PartialQuantity maxMaintenancePerMonth = mappedCost.Maintenance.MaxMaintenancePerMonth.ScaledBy(mPercent);
                // Only the per-month and maximum per-month amounts are scaled; the product, extra
                // buffer duration and initial boost are copied as they are.
                maintenance = new MaintenanceCosts(mappedCost.Maintenance.Product,
                                maintenancePerMonth,
                                maxMaintenancePerMonth,
                                mappedCost.Maintenance.ExtraBufferDuration,
                                mappedCost.Maintenance.InitialMaintenanceBoost);
            }

            // Default priority is carried over from the mapped cost without change.
            return new EntityCosts(constructionCost, mappedCost.DefaultPriority, workers, maintenance);
        }

        /// <summary>
        /// Applies the same multiplier to construction, workers and maintenance.
        /// </summary>
        public static EntityCosts MapWithUniformMultiplier(this EntityCostsTpl template, ProtoRegistrator registrator, float multiplier)
        {
            return template.MapWithMultipliers(registrator, multiplier, multiplier, multiplier);
        }
        public static EntityCosts MapWithConstructionMultiplier(this EntityCostsTpl template, ProtoRegistrator registrator, float constructionMultiplier)
        {
            // Workers and maintenance keep their default multipliers of 1.
            return template.MapWithMultipliers(registrator, constructionMultiplier);
        }
        public static EntityCosts MapWithWorkersMultiplier(this EntityCostsTpl template, ProtoRegistrator registrator, float workersMultiplier)
        {
            // Construction is passed as 1, so only the worker count changes.
            return template.MapWithMultipliers(registrator, 1.0f, workersMultiplier);
        }
        public static EntityCosts MapWithMaintenanceMultiplier(this EntityCostsTpl template, ProtoRegistrator registrator, float maintenanceMultiplier)
        {
            // Construction and workers are passed as 1, so only maintenance changes.
            return template.MapWithMultipliers(registrator, 1.0f, 1.0f, maintenanceMultiplier);
        }
    }

    public static class EnumerableExtensions {
        /// <summary>
        /// Copies the source into a Lyst. If the copy has no more items than requested, it is
        /// returned whole in source order. Otherwise the copy is shuffled and its first count items
        /// are returned, so the source itself is not reordered.
        /// </summary>
        public static Lyst<TItem> TakeRandom<TItem>(this IEnumerable<TItem> source, IRandom random, int count) {
            var lyst = source.ToLyst();
            if (lyst.Count <= count) return lyst;
            // The shuffle range is limited to Count because the backing array can be longer than
            // the items it holds.
            random.Shuffle(lyst.GetBackingArray(), 0, lyst.Count);
            var retVal = new Lyst<TItem>(count);
            for (int i = 0; i < count; i++) {
                retVal.Add(lyst[i]);
            }
            return retVal;
        }
        public static Lyst<TItem> TakeRandom<TItem>(this IEnumerable<TItem> source, IRandom random, int minCount, int maxCount) {
            // The count is drawn with maxCount + 1 as the upper argument; for example, minCount 2
            // and maxCount 4 aim at 2, 3 or 4. A drawn count at or above the source size returns
            // every item through the overload above.
            int count = random.NextInt(minCount, maxCount + 1);
            return source.TakeRandom(random, count);
        }
    }
}
