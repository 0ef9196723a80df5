/*
 * Builds the world map for a new game and fills it with content. CreateWorldMap either turns
 * procedurally generated points into locations and connections, or builds a fixed hand-placed
 * layout. Either builder then caches the shortest-path distance from home to every location. That
 * distance is split into five bands, and settlements, oil rigs, wrecks, technologies and mines are
 * placed inside given bands using a map-seeded random generator. A last pass visits the locations
 * still free or holding only a mine, and rolls enemy fleets and loot with unseeded System.Random
 * instances, so those rolls differ between runs even for the same MapSeed.
 */
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Core.Entities;
using Mafi.Core.Fleet;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Mafi.Base;
using static COIExtended.Core.RandomWorldGen.ProceduralPointGenerator;

namespace COIExtended.Core.RandomWorldGen;

/// <summary>
/// Entry point is CreateWorldMap, which must run first because every placement and event method
/// reads m_currentMap and the Distances cache that the builders fill.
/// </summary>
[GlobalDependency(RegistrationMode.AsEverything)]
public class NewMapGenerator : IWorldMapGenerator
{
    /// <summary>
    /// Proto lookup used for entity, technology, product, hull, weapon, armor and graphics protos
    /// throughout placement and fleet building.
    /// </summary>
    private readonly ProtosDb m_protosDb;
    /// <summary>
    /// Seeded from MapGeneratorConfig.Instance.MapSeed in the constructor; only the FindPlaceToPut
    /// methods use it, to choose among suitable locations.
    /// </summary>
    private readonly IRandom m_randomGenerator;
    private readonly RandomProvider m_randomProvider;
    private readonly TravelingFleetManager m_fleetManager;
    private readonly WorldMapManager m_worldMapManager;
    /// <summary>
    /// Map being built; set by makeStaticWorldMap or CreateWorldMapLocations before
    /// cacheAllDistancesFromHome runs, and read by GetSuitableLocations and both shortest-path
    /// searches.
    /// </summary>
    private WorldMap m_currentMap;

    /// <summary>
    /// Each entry is (product, loot category, lowest tier). GetLootProductPoolForTier keeps entries
    /// whose third value is at most the tier, so a tier 1 pool holds items marked 0 and 1, while
    /// items marked 5 appear only from tier 5. The category picks the per-category multiplier in
    /// GetProductMultiplier.
    /// </summary>
    public static readonly Lyst<Tupple<ProductProto.ID, LootType, int>> AllProductsList = new()
    {
        Tupple.Create(Mafi.Base.Ids.Products.Potato, LootType.Food, 0),
        Tupple.Create(Mafi.Base.Ids.Products.Corn, LootType.Food, 0),
        Tupple.Create(Mafi.Base.Ids.Products.Wheat, LootType.Food, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Soybean, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.SugarCane, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Canola, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Vegetables, LootType.Food, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Fruit, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Poppy, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Bread, LootType.Food, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Flour, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Eggs, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Tofu, LootType.Food, 3),
        Tupple.Create(Mafi.Base.Ids.Products.CookingOil, LootType.Food, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Meat, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Sausage, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Snack, LootType.Food, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Cake, LootType.Food, 3),
        Tupple.Create(Mafi.Base.Ids.Products.FoodPack, LootType.Food, 3),
        Tupple.Create(Mafi.Base.Ids.Products.ChickenCarcass, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.MeatTrimmings, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Sugar, LootType.Food, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Diesel, LootType.Fuel, 0),
        Tupple.Create(Mafi.Base.Ids.Products.FuelGas, LootType.Fuel, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Hydrogen, LootType.Fuel, 2),
        Tupple.Create(Mafi.Base.Ids.Products.ChemicalFuel, LootType.Fuel, 4),
        Tupple.Create(Mafi.Base.Ids.Products.ConstructionParts2, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.ConstructionParts3, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.ConstructionParts4, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.VehicleParts2, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.VehicleParts3, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.LabEquipment, LootType.Advanced, 1),
        Tupple.Create(Mafi.Base.Ids.Products.LabEquipment2, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.LabEquipment3, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.LabEquipment4, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.RailParts, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Electronics2, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Electronics3, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Electronics4, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.PCB, LootType.Advanced, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Server, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Microchips, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.HouseholdGoods, LootType.Advanced, 1),
        Tupple.Create(Mafi.Base.Ids.Products.HouseholdAppliances, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.ConsumerElectronics, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.LuxuryGoods, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.MedicalSupplies, LootType.Advanced, 1),
        Tupple.Create(Mafi.Base.Ids.Products.MedicalSupplies2, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.MedicalSupplies3, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.MedicalEquipment, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Antibiotics, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Disinfectant, LootType.Advanced, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Anesthetics, LootType.Advanced, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Morphine, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.SolarCell, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.SolarCellMono, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.CompositePanel, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.CompositeCoreBasic, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.CompositeCore, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.SpaceStationParts1, LootType.Advanced, 5),
        Tupple.Create(Mafi.Base.Ids.Products.SpaceStationParts2, LootType.Advanced, 5),
        Tupple.Create(Mafi.Base.Ids.Products.CrewSupplies, LootType.Advanced, 5),
        Tupple.Create(Mafi.Base.Ids.Products.SpaceProbeParts, LootType.Advanced, 5),
        Tupple.Create(Mafi.Base.Ids.Products.UraniumRod, LootType.Advanced, 5),
        Tupple.Create(Mafi.Base.Ids.Products.UraniumEnriched, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.UraniumEnriched20, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.UraniumReprocessed, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.Plutonium, LootType.Advanced, 3),
        Tupple.Create(Mafi.Base.Ids.Products.MoxRod, LootType.Advanced, 5),
        Tupple.Create(Mafi.Base.Ids.Products.PolySilicon, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.SiliconWafer, LootType.Advanced, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Diamond, LootType.Advanced, 5),
        Tupple.Create(Mafi.Base.Ids.Products.DiamondPaste, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.SapphireWafer, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.Lens, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.Yellowcake, LootType.Advanced, 4),
        Tupple.Create(Mafi.Base.Ids.Products.Electronics, LootType.Basic, 1),
        Tupple.Create(Mafi.Base.Ids.Products.MechanicalParts, LootType.Basic, 1),
        Tupple.Create(Mafi.Base.Ids.Products.VehicleParts, LootType.Basic, 1),
        Tupple.Create(Mafi.Base.Ids.Products.ConstructionParts, LootType.Basic, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Iron, LootType.Basic, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Steel, LootType.Basic, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Copper, LootType.Basic, 1),
        Tupple.Create(Mafi.Base.Ids.Products.ImpureCopper, LootType.Basic, 0),
        Tupple.Create(Mafi.Base.Ids.Products.Aluminum, LootType.Basic, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Glass, LootType.Basic, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Cement, LootType.Basic, 1),
        Tupple.Create(Mafi.Base.Ids.Products.ConcreteSlab, LootType.Basic, 0),
        Tupple.Create(Mafi.Base.Ids.Products.Paper, LootType.Basic, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Graphite, LootType.Basic, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Rubber, LootType.Basic, 1),
        Tupple.Create(Mafi.Base.Ids.Products.Plastic, LootType.Basic, 2),
        Tupple.Create(Mafi.Base.Ids.Products.OfficeSupplies, LootType.Basic, 4),
        Tupple.Create(Mafi.Base.Ids.Products.FilterMedia, LootType.Basic, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Wood, LootType.Raw, 0),
        Tupple.Create(Mafi.Base.Ids.Products.Woodchips, LootType.Raw, 1),
        Tupple.Create(Mafi.Base.Ids.Products.IronOre, LootType.Raw, 0),
        Tupple.Create(Mafi.Base.Ids.Products.IronOreCrushed, LootType.Raw, 1),
        Tupple.Create(Mafi.Base.Ids.Products.IronScrap, LootType.Raw, 2),
        Tupple.Create(Mafi.Base.Ids.Products.CopperOre, LootType.Raw, 0),
        Tupple.Create(Mafi.Base.Ids.Products.CopperOreCrushed, LootType.Raw, 1),
        Tupple.Create(Mafi.Base.Ids.Products.CopperScrap, LootType.Raw, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Bauxite, LootType.Raw, 3),
        Tupple.Create(Mafi.Base.Ids.Products.AluminumScrap, LootType.Raw, 3),
        Tupple.Create(Mafi.Base.Ids.Products.TitaniumOre, LootType.Raw, 3),
        Tupple.Create(Mafi.Base.Ids.Products.TitaniumOreCrushed, LootType.Raw, 4),
        Tupple.Create(Mafi.Base.Ids.Products.GoldOre, LootType.Raw, 2),
        Tupple.Create(Mafi.Base.Ids.Products.GoldOreCrushed, LootType.Raw, 3),
        Tupple.Create(Mafi.Base.Ids.Products.GoldScrap, LootType.Raw, 4),
        Tupple.Create(Mafi.Base.Ids.Products.Sand, LootType.Raw, 0),
        Tupple.Create(Mafi.Base.Ids.Products.BrokenGlass, LootType.Raw, 2),
        Tupple.Create(Mafi.Base.Ids.Products.UraniumOre, LootType.Raw, 3),
        Tupple.Create(Mafi.Base.Ids.Products.UraniumOreCrushed, LootType.Raw, 4),
        Tupple.Create(Mafi.Base.Ids.Products.UraniumDepleted, LootType.Raw, 5),
        Tupple.Create(Mafi.Base.Ids.Products.Quartz, LootType.Raw, 2),
        Tupple.Create(Mafi.Base.Ids.Products.QuartzCrushed, LootType.Raw, 3),
        Tupple.Create(Mafi.Base.Ids.Products.Slag, LootType.Raw, 4),
        Tupple.Create(Mafi.Base.Ids.Products.SlagCrushed, LootType.Raw, 5),
        Tupple.Create(Mafi.Base.Ids.Products.Limestone, LootType.Raw, 0),
        Tupple.Create(Mafi.Base.Ids.Products.Rock, LootType.Raw, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Gravel, LootType.Raw, 3),
        Tupple.Create(Mafi.Base.Ids.Products.ManufacturedSand, LootType.Raw, 2),
        Tupple.Create(Mafi.Base.Ids.Products.Coal, LootType.Raw, 0),
        Tupple.Create(Mafi.Base.Ids.Products.Waste, LootType.Raw, 3)
    };

    /// <summary>
    /// Public copies of the built map's locations and connections, reassigned by whichever builder
    /// runs. Locations drives the loot/enemy pass and the location-count threshold for extra mines.
    /// </summary>
    public Dict<WorldMapLocId, WorldMapLocation> LocationsDict = new();
    public Set<WorldMapConnection> Connections = new();
    public Lyst<WorldMapLocation> Locations = new();
    /// <summary>
    /// Shortest-path distance from home for each location id, with int.MaxValue for locations that
    /// cannot be reached. The placement range checks, FindFarthestConnection and
    /// GenerateWorldEvents all read this cache.
    /// </summary>
    private readonly Dict<WorldMapLocId, int> Distances;
    /// <summary>
    /// Extra mines are placed only when the map has more than 199 locations, i.e. at least 200.
    /// </summary>
    private const int LOCATION_THRESHOLD_FOR_EXTRA_MINES = 199;

    public NewMapGenerator(
      ProtosDb protosDb,
      RandomProvider randomProvider,
      TravelingFleetManager fleetManager,
      WorldMapManager worldMapManager)
    {
        m_protosDb = protosDb;
        m_fleetManager = fleetManager;
        m_worldMapManager = worldMapManager;
        m_randomProvider = randomProvider;
        Distances = new Dict<WorldMapLocId, int>();
        // Asks the provider for a random source tied to this instance and the configured MapSeed,
        // used for choosing placement locations.
        m_randomGenerator = randomProvider.GetNonSimRandomFor(this, MapGeneratorConfig.Instance.MapSeed);
    }

    public WorldMap CreateWorldMap()
    {
        Log.Info("Initializing world creation....");
        var config = MapGeneratorConfig.Instance;
        WorldMap worldMap;
        // UseDefaultMap selects the fixed layout; otherwise ProceduralPointGenerator produces
        // point nodes whose ids and connection lists become locations and links.
        if (!config.UseDefaultMap)
        {
            Log.Info("Initializing procedural point generation....");
            var generatedPointNodeList = new ProceduralPointGenerator(MapGeneratorConfig.Instance).BeginMapGeneration().ToLyst();
            worldMap = CreateWorldMapLocations(generatedPointNodeList);
        }
        else
        {
            Log.Info("Initializing static map generation....");
            worldMap = makeStaticWorldMap();
        }

        // The bands are derived from 90% of the farthest reachable distance. For example, a
        // farthest distance of 1000 gives 900 and bands of 180, 360, 540, 720 and 900.
        var tierDistances = GetTierDistances(FindFarthestConnection()*0.9);
        // Placement must finish before GenerateWorldEvents, because the event pass skips locations
        // that already hold an entity proto (other than a mine) or loot.
        PlaceEntitiesAndTechnologies(tierDistances);
        Log.Info("Placed all entities on the map....");
        GenerateWorldEvents(config, tierDistances);
        Log.Info("Generated world events....");
      return worldMap;
    }

    /// <summary>
    /// Builds the fixed layout: locations at hard-coded coordinates, then the links between them.
    /// Several names repeat, such as "Location 49" three times, so each WorldMapLocation object is
    /// held in its own variable rather than looked up by name. The home location gets no entity
    /// here; it is excluded from placement by GetSuitableLocations.
    /// </summary>
    private WorldMap makeStaticWorldMap()
    { 
        WorldMap worldMap = new WorldMap();

        // Define home location
        WorldMapLocation home_island = new WorldMapLocation("Home island", new Vector2i(1860, 2717));
        worldMap.AddLocation(home_island, false);

        WorldMapLocation location2 = new WorldMapLocation("Location 2", new Vector2i(1688, 2626));
        worldMap.AddLocation(location2, false);

        WorldMapLocation location49_1 = new WorldMapLocation("Island", new Vector2i(1846, 2912));
        worldMap.AddLocation(location49_1, false);
        WorldMapLocation location59 = new WorldMapLocation("Location 59", new Vector2i(2031, 2611));
        worldMap.AddLocation(location59, false);
        WorldMapLocation location3 = new WorldMapLocation("Location 3", new Vector2i(1911, 2498));
        worldMap.AddLocation(location3, false);
        WorldMapLocation location50 = new WorldMapLocation("Location 50", new Vector2i(2095, 2766));
        worldMap.AddLocation(location50, false);
        WorldMapLocation location64 = new WorldMapLocation("Location 64", new Vector2i(1748, 2483));
        worldMap.AddLocation(location64, false);

        WorldMapLocation location52_1 = new WorldMapLocation("Location 52", new Vector2i(1667, 2942));
        worldMap.AddLocation(location52_1, false);
        WorldMapLocation location53 = new WorldMapLocation("Location 53", new Vector2i(2189, 2635));
        worldMap.AddLocation(location53, false);
        WorldMapLocation location60 = new WorldMapLocation("Location 60", new Vector2i(1866, 2326));
        worldMap.AddLocation(location60, false);
        WorldMapLocation location63 = new WorldMapLocation("Location 63", new Vector2i(1930, 3107));
        worldMap.AddLocation(location63, false);
        WorldMapLocation location61 = new WorldMapLocation("Location 61", new Vector2i(1589, 2854));
        worldMap.AddLocation(location61, false);
        WorldMapLocation location51_1 = new WorldMapLocation("Location 51", new Vector2i(2193, 2948));
        worldMap.AddLocation(location51_1, false);
        WorldMapLocation location4 = new WorldMapLocation("Location 4", new Vector2i(1474, 2492));
        worldMap.AddLocation(location4, false);

        WorldMapLocation location49_2 = new WorldMapLocation("Location 49", new Vector2i(1651, 2370));
        worldMap.AddLocation(location49_2, false);
        WorldMapLocation location12 = new WorldMapLocation("Location 12", new Vector2i(2095, 2252));
        worldMap.AddLocation(location12, false);
        WorldMapLocation location49_3 = new WorldMapLocation("Location 49", new Vector2i(2301, 2524));
        worldMap.AddLocation(location49_3, false);
        WorldMapLocation location58 = new WorldMapLocation("Location 58", new Vector2i(2126, 2471));
        worldMap.AddLocation(location58, false);
        WorldMapLocation location56 = new WorldMapLocation("Location 56", new Vector2i(2345, 2728));
        worldMap.AddLocation(location56, false);
        WorldMapLocation location62 = new WorldMapLocation("Location 62", new Vector2i(2352, 2895));
        worldMap.AddLocation(location62, false);
        WorldMapLocation location66 = new WorldMapLocation("Location 66", new Vector2i(1681, 2261));
        worldMap.AddLocation(location66, false);
        WorldMapLocation location47_1 = new WorldMapLocation("Location 47", new Vector2i(2093, 3110));
        worldMap.AddLocation(location47_1, false);
        WorldMapLocation location27_1 = new WorldMapLocation("Location 27", new Vector2i(2361, 3052));
        worldMap.AddLocation(location27_1, false);
        WorldMapLocation location57 = new WorldMapLocation("Location 57", new Vector2i(1276, 2514));
        worldMap.AddLocation(location57, false);
        WorldMapLocation location48 = new WorldMapLocation("Location 48", new Vector2i(1334, 2346));
        worldMap.AddLocation(location48, false);
        WorldMapLocation location65 = new WorldMapLocation("Location 65", new Vector2i(1455, 3016));
        worldMap.AddLocation(location65, false);
        WorldMapLocation location13 = new WorldMapLocation("Location 13", new Vector2i(1334, 2658));
        worldMap.AddLocation(location13, false);
        WorldMapLocation location39 = new WorldMapLocation("Location 39", new Vector2i(2447, 2420));
        worldMap.AddLocation(location39, false);
        WorldMapLocation location7 = new WorldMapLocation("Location 7", new Vector2i(1849, 2158));
        worldMap.AddLocation(location7, false);
        WorldMapLocation location69 = new WorldMapLocation("Location 69", new Vector2i(2361, 2223));
        worldMap.AddLocation(location69, false);
        WorldMapLocation location51_2 = new WorldMapLocation("Location 51", new Vector2i(1442, 2803));
        worldMap.AddLocation(location51_2, false);
        WorldMapLocation location28 = new WorldMapLocation("Location 28", new Vector2i(2515, 3202));
        worldMap.AddLocation(location28, false);
        WorldMapLocation location9 = new WorldMapLocation("Location 9", new Vector2i(1416, 2113));
        worldMap.AddLocation(location9, false);
        WorldMapLocation location68 = new WorldMapLocation("Location 68", new Vector2i(1129, 2645));
        worldMap.AddLocation(location68, false);
        WorldMapLocation location54 = new WorldMapLocation("Location 54", new Vector2i(2588, 3030));
        worldMap.AddLocation(location54, false);
        WorldMapLocation location67 = new WorldMapLocation("Location 67", new Vector2i(2590, 2333));
        worldMap.AddLocation(location67, false);

        WorldMapLocation location25 = new WorldMapLocation("Location 25", new Vector2i(2306, 3312));
        worldMap.AddLocation(location25, false);
        WorldMapLocation location40 = new WorldMapLocation("Location 40", new Vector2i(2679, 2454));
        worldMap.AddLocation(location40, false);
        WorldMapLocation location14 = new WorldMapLocation("Location 14", new Vector2i(1063, 2814));
        worldMap.AddLocation(location14, false);
        WorldMapLocation location8 = new WorldMapLocation("Location 8", new Vector2i(1896, 1966));
        worldMap.AddLocation(location8, false);
        WorldMapLocation location26_1 = new WorldMapLocation("Location 26", new Vector2i(2465, 3362));
        worldMap.AddLocation(location26_1, false);
        WorldMapLocation location6 = new WorldMapLocation("Location 6", new Vector2i(1587, 2037));
        worldMap.AddLocation(location6, false);
        WorldMapLocation location23 = new WorldMapLocation("Location 23", new Vector2i(2137, 3273));
        worldMap.AddLocation(location23, false);
        WorldMapLocation location24_1 = new WorldMapLocation("Location 24", new Vector2i(2209, 3466));
        worldMap.AddLocation(location24_1, false);
        WorldMapLocation location52_2 = new WorldMapLocation("Location 52", new Vector2i(2749, 3180));
        worldMap.AddLocation(location52_2, false);
        WorldMapLocation location15 = new WorldMapLocation("Location 15", new Vector2i(1134, 2979));
        worldMap.AddLocation(location15, false);
        WorldMapLocation location50_2 = new WorldMapLocation("Location 50", new Vector2i(2639, 2645));
        worldMap.AddLocation(location50_2, false);
        WorldMapLocation location53_2 = new WorldMapLocation("Location 53", new Vector2i(868, 2730));
        worldMap.AddLocation(location53_2, false);
        WorldMapLocation location55 = new WorldMapLocation("Location 55", new Vector2i(2912, 2495));
        worldMap.AddLocation(location55, false);
        WorldMapLocation location31 = new WorldMapLocation("Location 31", new Vector2i(2087, 3564));
        worldMap.AddLocation(location31, false);
        WorldMapLocation location16 = new WorldMapLocation("Location 16", new Vector2i(1107, 3126));
        worldMap.AddLocation(location16, false);
        WorldMapLocation location21 = new WorldMapLocation("Location 21", new Vector2i(1911, 3280));
        worldMap.AddLocation(location21, false);
        WorldMapLocation location30 = new WorldMapLocation("Location 30", new Vector2i(2692, 3618));
        worldMap.AddLocation(location30, false);
        WorldMapLocation location43 = new WorldMapLocation("Location 43", new Vector2i(2954, 2748));
        worldMap.AddLocation(location43, false);
        WorldMapLocation location41 = new WorldMapLocation("Location 41", new Vector2i(3042, 2262));
        worldMap.AddLocation(location41, false);
        WorldMapLocation location35 = new WorldMapLocation("Location 35", new Vector2i(648, 2942));
        worldMap.AddLocation(location35, false);
        WorldMapLocation location22 = new WorldMapLocation("Location 22", new Vector2i(1820, 3195));
        worldMap.AddLocation(location22, false);
        WorldMapLocation location17 = new WorldMapLocation("Location 17", new Vector2i(983, 3192));
        worldMap.AddLocation(location17, false);
        WorldMapLocation location29 = new WorldMapLocation("Location 29", new Vector2i(2673, 3706));
        worldMap.AddLocation(location29, false);
        WorldMapLocation location46 = new WorldMapLocation("Location 46", new Vector2i(3141, 2193));
        worldMap.AddLocation(location46, false);
        WorldMapLocation location18 = new WorldMapLocation("Location 18", new Vector2i(1441, 3149));
        worldMap.AddLocation(location18, false);
        WorldMapLocation location42 = new WorldMapLocation("Location 42", new Vector2i(3003, 2135));
        worldMap.AddLocation(location42, false);
        WorldMapLocation location20 = new WorldMapLocation("Location 20", new Vector2i(1627, 3139));
        worldMap.AddLocation(location20, false);
        WorldMapLocation location37 = new WorldMapLocation("Location 37", new Vector2i(430, 2854));
        worldMap.AddLocation(location37, false);
        WorldMapLocation location44 = new WorldMapLocation("Location 44", new Vector2i(3263, 2660));
        worldMap.AddLocation(location44, false);
        WorldMapLocation location32 = new WorldMapLocation("Location 32", new Vector2i(1677, 3767));
        worldMap.AddLocation(location32, false);
        WorldMapLocation location47_2 = new WorldMapLocation("Location 47", new Vector2i(3215, 2973));
        worldMap.AddLocation(location47_2, false);
        WorldMapLocation location33 = new WorldMapLocation("Location 33", new Vector2i(1582, 3792));
        worldMap.AddLocation(location33, false);
        WorldMapLocation location38 = new WorldMapLocation("Location 38", new Vector2i(409, 2667));
        worldMap.AddLocation(location38, false);
        WorldMapLocation location34 = new WorldMapLocation("Location 34", new Vector2i(892, 3598));
        worldMap.AddLocation(location34, false);

        // Define links
        worldMap.AddConnection(location49_1, home_island);
        worldMap.AddConnection(location2, home_island);
        worldMap.AddConnection(location4, location2);
        worldMap.AddConnection(home_island, location3);
        worldMap.AddConnection(location7, location12);
        worldMap.AddConnection(location3, location12);
        worldMap.AddConnection(location7, location8);
        worldMap.AddConnection(location6, location7);
        worldMap.AddConnection(location9, location6);
        worldMap.AddConnection(location9, location49_2);
        worldMap.AddConnection(location13, location4);
        worldMap.AddConnection(location14, location13);
        worldMap.AddConnection(location14, location15);
        worldMap.AddConnection(location16, location15);
        worldMap.AddConnection(location17, location16);
        worldMap.AddConnection(location15, location18);
        worldMap.AddConnection(location18, location20);
        worldMap.AddConnection(location20, location22);
        worldMap.AddConnection(location22, location21);
        worldMap.AddConnection(location21, location23);
        worldMap.AddConnection(location26_1, location28);
        worldMap.AddConnection(location23, location25);
        worldMap.AddConnection(location25, location26_1);
        worldMap.AddConnection(location27_1, location28);
        worldMap.AddConnection(location25, location27_1);
        worldMap.AddConnection(location24_1, location25);
        worldMap.AddConnection(location23, location24_1);
        worldMap.AddConnection(location26_1, location30);
        worldMap.AddConnection(location29, location30);
        worldMap.AddConnection(location31, location24_1);
        worldMap.AddConnection(location32, location31);
        worldMap.AddConnection(location33, location32);
        worldMap.AddConnection(location34, location17);
        worldMap.AddConnection(location35, location14);
        worldMap.AddConnection(location37, location35);
        worldMap.AddConnection(location38, location37);
        worldMap.AddConnection(location12, location39);
        worldMap.AddConnection(location39, location40);
        worldMap.AddConnection(location40, location43);
        worldMap.AddConnection(location43, location44);
        worldMap.AddConnection(location40, location41);
        worldMap.AddConnection(location42, location41);
        worldMap.AddConnection(location41, location46);
        worldMap.AddConnection(location43, location47_2);
        worldMap.AddConnection(location49_2, location3);
        worldMap.AddConnection(location4, location49_2);
        worldMap.AddConnection(home_island, location50);
        worldMap.AddConnection(location50, location51_1);
        worldMap.AddConnection(location51_1, location27_1);
        worldMap.AddConnection(location52_1, location49_1);
        worldMap.AddConnection(location50, location53);
        worldMap.AddConnection(location47_1, location51_1);
        worldMap.AddConnection(location48, location4);
        worldMap.AddConnection(location48, location9);
        worldMap.AddConnection(location53, location49_3);
        worldMap.AddConnection(location49_3, location39);
        worldMap.AddConnection(location50_2, location40);
        worldMap.AddConnection(location13, location51_2);
        worldMap.AddConnection(location27_1, location54);
        worldMap.AddConnection(location54, location52_2);
        worldMap.AddConnection(location40, location55);
        worldMap.AddConnection(location14, location53_2);
        worldMap.AddConnection(location53, location56);
        worldMap.AddConnection(location4, location57);
        worldMap.AddConnection(location53, location58);
        worldMap.AddConnection(home_island, location59);
        worldMap.AddConnection(location3, location60);
        worldMap.AddConnection(location2, location61);
        worldMap.AddConnection(location51_1, location62);
        worldMap.AddConnection(location49_1, location63);
        worldMap.AddConnection(location2, location64);
        worldMap.AddConnection(location61, location65);
        worldMap.AddConnection(location49_2, location66);
        worldMap.AddConnection(location39, location67);
        worldMap.AddConnection(location13, location68);
        worldMap.AddConnection(location12, location69);
        worldMap.AddConnection(location69, location67);
        
        // Mirrors the built map into the public fields so that Locations.Count and the event pass
        // see the same locations as m_currentMap.
        Connections = worldMap.Connections.ToSet(true);
        LocationsDict = worldMap.LocationsDict.ToDict();
        Locations = worldMap.Locations.ToLyst(150);
        // The home location must be set before cacheAllDistancesFromHome, which starts its search
        // from m_currentMap.HomeLocation.
        worldMap.SetHomeLocation(home_island);
        m_currentMap = worldMap;
        // Fills Distances for this layout. For example, Home island (1860, 2717) to Location 2
        // (1688, 2626) is sqrt(172² + 91²) ≈ 194.6, stored as 195.
        cacheAllDistancesFromHome();
        return worldMap;
    }

    /// <summary>
    /// Takes newly generated points (x, y) and converts them into locations and connections so it can be displayed through map.
    /// </summary>
    private WorldMap CreateWorldMapLocations(Lyst<PointNode> generatedPointNodeList)
    {
        // An empty list is rejected up front, because a map without point id 0 has no home and
        // distance caching needs at least one location.
        if (generatedPointNodeList.IsEmpty)  throw new Exception("[COIExtended] CreateWorld was given empty location list!");
        
        LocationsDict = new();
        Locations = new();
        Connections = new();
        
        WorldMap worldMap = new WorldMap()
        {
            Size = new Vector2i(
                MapGeneratorConfig.Instance.MapGridSizeX,
                MapGeneratorConfig.Instance.MapGridSizeY)
        };

        var locationDict = new Dict<WorldMapLocId, WorldMapLocation>();
        var connectionSet = new Set<WorldMapConnection>();
        var lystOfLocations = new Lyst<WorldMapLocation>();

        // Track the home location
        // Start with None as backup
        Option<WorldMapLocation> homeLocation = Option<WorldMapLocation>.None;

        // Create all locations first
        foreach (var point in generatedPointNodeList)
        {
            var locId = new WorldMapLocId(point.Id);
            // Point id 0 is always treated as the home location; every other point is named after
            // its id. Location ids are built directly from point ids, so connection ids in the
            // point data resolve through the same dictionary.
            var name = point.Id == 0 ? "Home (COIExtended)" : $"Location {point.Id}";
            
            var location = new WorldMapLocation(name, new Vector2i(point.Location.X, point.Location.Y));
            locationDict.Add(locId, location);
            lystOfLocations.Add(location);

            // Track home location when we find it
            if (point.Id == 0)
            {
                homeLocation = location;
            }
        }
        
        // Locations are all created in a first pass so that the second pass can resolve
        // connections to points that appear later in the list.
        LocationsDict = locationDict.ToDict();
        Locations = lystOfLocations.ToLyst();

        // Create connections but prevent duplicates
        foreach (var point in generatedPointNodeList)
        {
            // A connection is added only when both endpoints were created; ids in
            // point.Connections that match no point are silently dropped.
            var locId = new WorldMapLocId(point.Id);

            // Skip if location wasn't created
            if (!locationDict.TryGetValue(locId, out var location))
                continue;

            // Add all connections (set will prevent duplicates)
            foreach (var connectionId in point.Connections)
            {
                var targetLocId = new WorldMapLocId(connectionId);
                if (!locationDict.TryGetValue(targetLocId, out var targetLocation))
                    continue;
                    
                // Create the connection and add it (the set will handle duplicates based on its equality logic)
                var connection = new WorldMapConnection(location, targetLocation);
                connectionSet.Add(connection);
            }
        }
        
        // Connections are collected into a set first and only then added to the map, so a link
        // listed from both ends is added once when WorldMapConnection equality treats the two as
        // equal.
        Connections = connectionSet.ToSet(false);
        
        // Add all locations to the world map
        foreach (var location in Locations)
        {
            // Locations must be added to the world map before the connections that reference them.
            worldMap.AddLocation(location, false);

            // Mark all locations as explored if the setting is enabled
            if (MapGeneratorConfig.Instance.MapStartExplored)
            {
                // Access the internal state property and set it to Explored (1)
                location.UniversalSetPrivateProperty(
                    nameof(WorldMapLocation.State), WorldMapLocationState.Explored);
            }
        }

        // Add all connections to the world map
        foreach (var connection in Connections)
        {
            worldMap.AddConnection(connection.Location1, connection.Location2);
        }

        // Set the home location - if we couldn't find one, we have a problem
        if (!homeLocation.HasValue)
        {
            throw new Exception("[COIExtended.World] Home location not found!");
        }
        // Home is set only after all locations and connections exist; a point list without id 0
        // ends here with an exception.
        worldMap.SetHomeLocation(homeLocation.Value);
        // Gives the home location the base game's home island proto by calling SetGraphics through
        // the Call helper.
        homeLocation.Value.Call("SetGraphics",
            m_protosDb.Get(Mafi.Base.Ids.Islands.HomeIsland).Value);

        m_currentMap = worldMap;
        // m_currentMap and the home location must both be set before this call, since the search
        // reads them to fill Distances.
        cacheAllDistancesFromHome();
        return worldMap;
    }

    /// <summary>
    /// tierLevels holds the five band limits from GetTierDistances. The SetGraphics method is
    /// looked up by reflection once here and passed down so that each placed settlement can be
    /// given its graphics proto.
    /// </summary>
    private void PlaceEntitiesAndTechnologies(int[] tierLevels)
    {
        var config = MapGeneratorConfig.Instance;
        var setGraphicsMethod = typeof(WorldMapLocation).GetMethod("SetGraphics",
            BindingFlags.NonPublic | BindingFlags.Instance);
        // Without the SetGraphics method, nothing is placed and the map keeps no settlements,
        // rigs, technologies or mines.
        if(setGraphicsMethod == null) return;
        
        // Basic locations for beginning
        generateLocationsForFreshMap(tierLevels, config, setGraphicsMethod);

        // Ore patches
        int mineRepeatCount = config.MinesMultiplier;
        // The whole mine set is placed MinesMultiplier times; a value of 0 or less places no
        // mines. Each round needs free locations in every band it uses, or FindPlaceToPutEntity
        // throws.
        while (mineRepeatCount > 0)
        {
            generateMinesForFreshMap(tierLevels);
            mineRepeatCount--;
        }
    }

    private void generateAdditionalLocationsForDefaultMap(MethodInfo setGraphicsMethod)
    {
        var location8 = FindPlaceToPutEntity(Ids.World.Settlements.Settlement8, 0, 9999);
        setGraphicsMethod.Invoke(location8, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics8)
        });
    }

    private void generateAdditionalMinesForDefaultMap()
    {
        FindPlaceToPutEntity(Ids.World.Mines.IronMine, 0, 9999);
        FindPlaceToPutEntity(Ids.World.Mines.CopperMine, 0, 9999);
        FindPlaceToPutEntity(Ids.World.Mines.GoldMine, 0, 9999);
        FindPlaceToPutEntity(Ids.World.Mines.TitaniumMine, 0, 9999);
    }

    /// <summary>
    /// Places one round of mines, each in a distance band. Band n runs from tierLevels[n-1] to
    /// tierLevels[n], inclusive at both ends. Maps with more than 199 locations get extra
    /// limestone, coal, quartz, rock and uranium mines one band farther out. The first uranium mine
    /// is paired with the nuclear energy technology at the same location.
    /// </summary>
    private void generateMinesForFreshMap(int[] tierLevels)
    {
        FindPlaceToPutEntity(Ids.World.Mines.IronMine, tierLevels[0], tierLevels[1]);
        FindPlaceToPutEntity(Ids.World.Mines.CopperMine, tierLevels[0], tierLevels[1]);
        FindPlaceToPutEntity(Mafi.Base.Ids.World.LimestoneMine, tierLevels[1], tierLevels[2]);
        if(Locations.Count > LOCATION_THRESHOLD_FOR_EXTRA_MINES) FindPlaceToPutEntity(Mafi.Base.Ids.World.LimestoneMine, tierLevels[2], tierLevels[3]);
        FindPlaceToPutEntity(Ids.World.Mines.GoldMine, tierLevels[1], tierLevels[2]);
        FindPlaceToPutEntity(Ids.World.Mines.TitaniumMine, tierLevels[2], tierLevels[3]);
        FindPlaceToPutEntity(Mafi.Base.Ids.World.SulfurMine, tierLevels[0], tierLevels[1]);
        FindPlaceToPutEntity(Mafi.Base.Ids.World.CoalMine, tierLevels[0], tierLevels[1]);
        if(Locations.Count > LOCATION_THRESHOLD_FOR_EXTRA_MINES) FindPlaceToPutEntity(Mafi.Base.Ids.World.CoalMine, tierLevels[1], tierLevels[2]);
        FindPlaceToPutEntity(Mafi.Base.Ids.World.QuartzMine, tierLevels[1], tierLevels[2]);
        if(Locations.Count > LOCATION_THRESHOLD_FOR_EXTRA_MINES) FindPlaceToPutEntity(Mafi.Base.Ids.World.QuartzMine, tierLevels[2], tierLevels[3]);
        FindPlaceToPutEntity(Mafi.Base.Ids.World.RockMine, tierLevels[1], tierLevels[2]);
        if(Locations.Count > LOCATION_THRESHOLD_FOR_EXTRA_MINES) FindPlaceToPutEntity(Mafi.Base.Ids.World.RockMine, tierLevels[2], tierLevels[3]);
        FindPlaceToPutEntity(Mafi.Base.Ids.World.BauxiteMine, tierLevels[2], tierLevels[3]);
        FindPlaceToPutEntityPair(Mafi.Base.Ids.World.UraniumMine, Mafi.Base.Ids.Technology.NuclearEnergy, tierLevels[1], tierLevels[2]);
        if(Locations.Count > LOCATION_THRESHOLD_FOR_EXTRA_MINES) FindPlaceToPutEntity(Mafi.Base.Ids.World.UraniumMine, tierLevels[2], tierLevels[3]);
    }

    /// <summary>
    /// Places the starting content from near to far: tier-1 content within tierLevels[0] of home,
    /// then one band at a time out to Settlement8 between tierLevels[3] and tierLevels[4]. Each
    /// placement occupies its location, so every later call in the same band sees fewer free spots.
    /// A band that runs out throws InvalidOperationException and aborts CreateWorldMap.
    /// </summary>
    private void generateLocationsForFreshMap(int[] tierLevels, MapGeneratorConfig config, MethodInfo setGraphicsMethod)
    {
        // Pair placement puts the oil rig and the oil drilling unlock on one location, so that
        // location then has both an entity proto and loot.
        FindPlaceToPutEntityPair(Mafi.Base.Ids.World.OilRigCost1, Mafi.Base.Ids.Technology.OilDrilling, 0, tierLevels[0]);
        var location1 = FindPlaceToPutEntity(Mafi.Base.Ids.World.Settlement1, 0, tierLevels[0]);
        setGraphicsMethod.Invoke(location1, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics1)
        });
        // Each settlement gets its graphics proto right after placement by invoking the reflected
        // SetGraphics method on the returned location.
        FindPlaceToPutEntityPair(Mafi.Base.Ids.World.CargoShipWreckCost1, Mafi.Base.Ids.Technology.CargoShip, 0, tierLevels[0]);
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.WheatSeeds, 0, tierLevels[0]);
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.ShipRadar, 0, tierLevels[0]);

        var location2 = FindPlaceToPutEntity(Mafi.Base.Ids.World.Settlement2, tierLevels[0], tierLevels[1]);
        setGraphicsMethod.Invoke(location2, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics2)
        });
        FindPlaceToPutEntityPair(Mafi.Base.Ids.World.OilRigCost2, Mafi.Base.Ids.Technology.OilDrilling, tierLevels[0], tierLevels[1]);
        var locationForFuel = FindPlaceToPutEntity(Mafi.Base.Ids.World.SettlementForFuel, tierLevels[0], tierLevels[1]);
        setGraphicsMethod.Invoke(locationForFuel, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics3)
        });
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.ShipRadarT2, tierLevels[0], tierLevels[1]);
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.CornSeeds, tierLevels[0], tierLevels[1]);
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.SoybeansSeeds, tierLevels[0], tierLevels[1]);
        FindPlaceToPutEntity(Mafi.Base.Ids.World.WaterWell, tierLevels[0], tierLevels[1]);
        FindPlaceToPutEntityPair(Mafi.Base.Ids.World.CargoShipWreckCost2, Mafi.Base.Ids.Technology.CargoShip, tierLevels[0], tierLevels[1]);

        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.FruitSeeds, tierLevels[1], tierLevels[2]);
        FindPlaceToPutEntityPair(Mafi.Base.Ids.World.OilRigCost3, Mafi.Base.Ids.Technology.OilDrilling, tierLevels[1], tierLevels[2]);
        var location3 = FindPlaceToPutEntity(Mafi.Base.Ids.World.Settlement3, tierLevels[1], tierLevels[2]);
        setGraphicsMethod.Invoke(location3, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics4)
        });
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.Microchip, tierLevels[1], tierLevels[2]);
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.CanolaSeeds, tierLevels[1], tierLevels[2]);
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.SugarCaneSeeds, tierLevels[1], tierLevels[2]);
        var locationForUranium = FindPlaceToPutEntity(Mafi.Base.Ids.World.SettlementForUranium, tierLevels[1], tierLevels[2]);
        setGraphicsMethod.Invoke(locationForUranium, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics5)
        });
        FindPlaceToPutTechnology(Mafi.Base.Ids.Technology.PoppySeeds, tierLevels[1], tierLevels[2]);
        
        // Settlement4 and Settlement5 both draw from the band between tierLevels[2] and
        // tierLevels[3].
        var settlement4 = FindPlaceToPutEntity(Mafi.Base.Ids.World.Settlement4, tierLevels[2], tierLevels[3]);
        setGraphicsMethod.Invoke(settlement4, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics6)
        });
        var settlement5 = FindPlaceToPutEntity(Mafi.Base.Ids.World.Settlement5, tierLevels[2], tierLevels[3]);
        setGraphicsMethod.Invoke(settlement5, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics7)
        });
        var location8 = FindPlaceToPutEntity(Ids.World.Settlements.Settlement8, tierLevels[3], tierLevels[4]);
        setGraphicsMethod.Invoke(location8, new object[]
        {
            m_protosDb.GetOrThrow<WorldMapLocationGfxProto>(Ids.World.Graphics.SettlementGraphics8)
        });
        // With ship building disabled, the ship settlement may go at any reachable location up to
        // 9999 away; locations farther than 9999 are not candidates.
        if(!config.EnableShipBuilding) FindPlaceToPutEntity(Mafi.Base.Ids.World.SettlementForShips, 0, 9999);
    }

    /// <summary>
    /// Returns array of integers. THe integer at the first index determines the max distance for the tier 1 loc, 2nd one for tier 2 locs, and so on.
    /// </summary>
    private static int[] GetTierDistances(double farthestDistance)
    {
        // Each limit is truncated to int. For a scaled farthest distance of 900 this gives 180,
        // 360, 540, 720 and 900; DetermineTierLevel maps a distance to the first limit it does not
        // exceed.
        return new[]
        {
            (int)(farthestDistance * 0.2),
            (int)(farthestDistance * 0.4),
            (int)(farthestDistance * 0.6),
            (int)(farthestDistance * 0.8),
            (int)farthestDistance
        };
    }

    /// <summary>
    /// Iterates over the Distances dict to find the biggest distance value from the home island.
    /// </summary>
    /// <returns> The longest distance from the home island so far. </returns>
    public int FindFarthestConnection()
    {
        // Unreachable locations keep int.MaxValue in Distances and are left out of the maximum.
        // Home itself is stored as 0, so the result is 0 when nothing else is reachable, and then
        // every band limit is 0.
        var dist = Distances.Values.Where(d => d != int.MaxValue).DefaultIfEmpty(0).Max();
        Log.Info($"[COIExtended]: Longest distance from home location is {dist}");
        return dist;
    }

    public void SetEntityProto(EntityProto.ID entityId, WorldMapLocation location)
    {
        // Writes the proto into the location's EntityProto property through
        // UniversalSetPrivateProperty, wrapped in Option.Some; the location counts as occupied
        // from then on.
        var mineProto = m_protosDb.GetOrThrow<WorldMapEntityProto>(entityId);
        location.UniversalSetPrivateProperty(nameof(WorldMapLocation.EntityProto), Option.Some(mineProto));
    }
    
    /// <summary>
    /// Stores the fleet as the location's enemy. GenerateLoot checks this value to decide whether
    /// the pirate loot multiplier applies.
    /// </summary>
    public void SetEnemyProto(WorldMapLocation location, BattleFleet fleet)
    {
        location.UniversalSetPrivateProperty(nameof(WorldMapLocation.Enemy), Option.Some(fleet));
    }

    /// <summary>
    /// Creates an empty loot object when the location has none, then sets ProtosToUnlock to a
    /// one-element array. Any earlier unlock list on that loot is replaced, not extended.
    /// </summary>
    public void SetTechnologyProto(Proto.ID techId, WorldMapLocation location)
    {
        if(location.Loot.IsNone) location.Loot = new WorldMapLoot();
        var techProto = m_protosDb.GetOrThrow<TechnologyProto>(techId);
        location.Loot.Value.ProtosToUnlock = ImmutableArray.Create(techProto);
    }
    
    /// <summary>
    /// Iterates over every entity on the map and generates items/enemies for them based on distance and map config.
    /// </summary>
    private void GenerateWorldEvents(MapGeneratorConfig config, int[] tierLevels)
    {
        // Loot and enemy rolls use this unseeded System.Random, so they vary between runs even
        // with the same MapSeed.
        var random = new Random();
        
        // Locations holding only a mine proto still pass the skip check below, so mines can
        // receive guards and loot. Locations with a technology or other loot are skipped.
        foreach (var location in Locations)
        {
            // Skip locations which already have an entity or proto
            if (location.Entity.HasValue ||
               (location.EntityProto.HasValue && !(location.EntityProto.ValueOrNull is WorldMapMineProto) )
                || location.Loot.HasValue) continue;

            // Get the distance to a location and determine its tier
            double distance = Distances[location.Id];
            // Locations that home cannot reach have distance int.MaxValue and land in tier 6, one
            // past the five bands.
            int tierLevel = DetermineTierLevel(distance, tierLevels);
            
            // Chance to have loot
            bool hasMine = location.EntityProto.HasValue && location.EntityProto.Value is WorldMapMineProto;
            // Enemy chance grows by 20 points per tier and is capped at 100. For tier 3 the chance
            // is 60, so a roll of 1 to 60 succeeds; tier 5 and beyond always succeed.
            int chanceForEnemy = Mafi.MafiMath.Min(tierLevel*20, 100);
            int enemyRoll = random.Next(1, 101);
            // True when the location has a mine or the enemy roll succeeded. This flag decides
            // both the nothing-found frequency and whether GenerateEnemy runs below.
            bool guaranteeLootCurrentLocation = hasMine || (enemyRoll <= chanceForEnemy);
            // Location.Enemy here reflects only an enemy placed before this pass, since this pass
            // places enemies after choosing the frequency.
            float lootFrequency = location.Enemy.HasValue || guaranteeLootCurrentLocation ?
                config.PirateNothingFoundFrequency : config.NothingFoundFrequency;
            
            // A frequency of 0.4 shrinks by 0.1 per tier. Tier 2 gives 0.2, and tier 4 gives 0 or
            // slightly less. Tier 5 gives about -0.1, a negative chance that every roll beats.
            if (Mafi.MafiMath.IsNear(lootFrequency, 0.4f)) lootFrequency -= tierLevel * 0.1f;
            
            int lootRoll = random.Next(1, 101);
            int chance = (int)(lootFrequency*100);
            // Loot is created when the 1 to 100 roll is above the nothing-found chance. A chance
            // of 20 gives loot on rolls 21 to 100, which is 80% of the time.
            bool generateLoot = lootRoll > chance;
            
            // Chance for an enemy; it comes first so that its loot gets the pirate multiplier
            if (guaranteeLootCurrentLocation && distance >= tierLevels[0])
            {
                // Generate enemy
                GenerateEnemy(location, tierLevel);
                
            }

            // Generate loot
            if(generateLoot) { GenerateLoot(location, tierLevel); }
        }
    }

    /// <summary>
    /// Returns 1 for distances up to tierLevels[0], 2 up to tierLevels[1], and so on up to 5. A
    /// distance past the last limit gets 6. With limits 180/360/540/720/900, a distance of 200 is
    /// tier 2.
    /// </summary>
    private static int DetermineTierLevel(double distance, int[] tierLevels)
    {
        for(var i = 0; i < tierLevels.Length; i++)
            if (distance <= tierLevels[i])
                return i+1;
        return tierLevels.Length+1;
    }
    
    public void GenerateLoot(WorldMapLocation location, int tier)
    {
        var currentCfg = MapGeneratorConfig.Instance;
        var random = new Random();
        var lootItem = new WorldMapLoot();

        // Calculate total value based on tier and config
        int baseValue = random.Next(40, 81);
        // Each tier adds half the base value: tier 1 is ×1.0, tier 3 is ×2.0. A base of 60 at tier
        // 3 with LootMultiplier 1 and no enemy gives a total value of 120.
        float tierMultiplier = 1.0f + (0.5f * (tier-1));
        float lootMultiplier = currentCfg.LootMultiplier;
        
        // The pirate multiplier applies when the location holds an enemy, which GenerateWorldEvents
        // places before it rolls loot.
        if (location.Enemy.HasValue)
            lootMultiplier *= currentCfg.PirateLootMultiplier;
        // The total is truncated to int. Between 2 and 5 products are then drawn by shuffling the
        // tier pool with random keys and taking the first few. A pool smaller than the draw, such
        // as the two-item classic pool, yields all its items.
        int totalValue = (int)(baseValue * tierMultiplier * lootMultiplier);
        
        // Select products for this loot
        var availableProducts = GetLootProductPoolForTier(tier, currentCfg);
        
        // Determine number of products (2-5)
        int numProducts = random.Next(2, 6);
        
        // Select random products from available pool
        var selectedProducts = availableProducts
            .OrderBy(x => random.Next())
            .Take(numProducts)
            .ToLyst();
        
        // Distribute value among selected products
        var productQuantities = new Lyst<ProductQuantity>();
        
        // Every selected product receives the full total value scaled by its category multiplier,
        // plus a random extra of 10% to 40% of the total. With a total of 120 and multiplier 1,
        // the quantity falls between 132 and 168.
        foreach (var productId in selectedProducts)
        {
            // Get the product proto
            var productProto = m_protosDb.GetOrThrow<ProductProto>(productId);
            
            // Apply a product-specific multiplier from config
            float productMultiplier = GetProductMultiplier(productId, currentCfg);
            
            // Calculate quantity based on value allocation
            int quantity = (int)(totalValue * productMultiplier) +
                           random.Next((int)(totalValue * 0.1f), (int)(totalValue * 0.4f) + 1);
            
            // Add to the collection
            productQuantities.Add(new ProductQuantity(productProto, quantity.Quantity()));
        }
        
        // Assign the generated products to the loot
        lootItem.Products = new AssetValue(ImmutableArray.Create(productQuantities.ToArray()));
        
        // Assign the loot to the location
        location.Loot = lootItem;
    }
    
    
    /// <summary>
    /// Category of a product in AllProductsList, used only to choose the loot multiplier. None has
    /// no entries and falls to the default branch in GetProductMultiplier.
    /// </summary>
    public enum LootType
    {
        None,
        Basic,
        Advanced,
        Raw,
        Fuel,
        Food
    }

    public static float GetProductMultiplier(ProductProto.ID productId, MapGeneratorConfig config)
    {
        // Looks the product up by id in AllProductsList and returns the config multiplier for its
        // category. Any category without its own branch uses the general LootMultiplier.
        var productTuple = AllProductsList.Find(t => t.First == productId);
        return productTuple.Second switch
        {
            LootType.Advanced => config.AdvancedLootMultiplier,
            LootType.Basic => config.BasicLootMultiplier,
            LootType.Raw => config.RawLootMultiplier,
            LootType.Fuel => config.FuelLootMultiplier,
            LootType.Food => config.FoodLootMultiplier,
            _ => config.LootMultiplier
        };
    }

    /// <returns> A pool of ProductProto.ID for the loot</returns>
    public static Lyst<ProductProto.ID> GetLootProductPoolForTier(int tier, MapGeneratorConfig config)
    {
        // Classic generation ignores AllProductsList and offers two products per tier: tier 0 the
        // base construction parts and electronics, tiers 1 and 2 the numbered versions, and every
        // higher tier the version 4 items.
        if (config.UseClassicLootGeneration)
        {
            // GenerateWorldEvents passes tiers from 1 to 6, so in that pass tier 0 is never used
            // and tiers 3 to 6 share the last list.
            Lyst<ProductProto.ID> products = tier switch
            {
                0 => [Mafi.Base.Ids.Products.ConstructionParts, Mafi.Base.Ids.Products.Electronics],
                1 => [Mafi.Base.Ids.Products.ConstructionParts2, Mafi.Base.Ids.Products.Electronics2],
                2 => [Mafi.Base.Ids.Products.ConstructionParts3, Mafi.Base.Ids.Products.Electronics3],
                _ => [Mafi.Base.Ids.Products.ConstructionParts4, Mafi.Base.Ids.Products.Electronics4]
            };
            // The other two branches filter AllProductsList by minimum tier. When radiated loot is
            // disabled, the listed nuclear products are also excluded; ids that AllProductsList
            // does not contain have no effect on the result.
            return products;
        }
        else if (!config.UseRadiatedLootInGeneration)
            return (from t in AllProductsList where t.Third <= tier && // Limit the max tier prod. for current tier level
                                                   t.First != Mafi.Base.Ids.Products.Plutonium &&
                                                   t.First != Mafi.Base.Ids.Products.UraniumEnriched &&
                                                   t.First != Mafi.Base.Ids.Products.MoxRod &&
                                                   t.First != Mafi.Base.Ids.Products.SpentMox &&
                                                   t.First != Mafi.Base.Ids.Products.UraniumEnriched20 &&
                                                   t.First != Mafi.Base.Ids.Products.SpentFuel &&
                                                   t.First != Mafi.Base.Ids.Products.FissionProduct && 
                                                   t.First != Mafi.Base.Ids.Products.UraniumOre &&
                                                   t.First != Mafi.Base.Ids.Products.UraniumOreCrushed &&
                                                   t.First != Mafi.Base.Ids.Products.Yellowcake &&
                                                   t.First != Mafi.Base.Ids.Products.UraniumDepleted &&
                                                   t.First != Mafi.Base.Ids.Products.CoreFuel &&
                                                   t.First != Mafi.Base.Ids.Products.CoreFuelDirty &&
                                                   t.First != Mafi.Base.Ids.Products.BlanketFuel &&
                                                   t.First != Mafi.Base.Ids.Products.BlanketFuelEnriched select t.First).ToLyst();
        else return (from t in AllProductsList where t.Third <= tier
                   select t.First).ToLyst();
    }
    
    /// <summary>
    /// Generate enemies on a given WorldMapLocation.
    /// </summary>
    public void GenerateEnemy(WorldMapLocation location, int tier)
    {
        // Builds a fleet sized for the tier and stores it as the location's enemy, replacing any
        // enemy it already had.
        var fleet = CreateFleetForTier(tier);
        SetEnemyProto(location, fleet);
    }
    
    private BattleFleet CreateFleetForTier(int tier)
    {
        var random = new Random();
        // Random.Next excludes its upper bound, so tier 1 targets 50 to 114 and tier 2 targets 120
        // to 209. Tiers 5 and 6, including unreachable locations, target 1401 to 1799.
        int targetScore = tier switch
        {
            1 => random.Next(50, 115),
            2 => random.Next(120, 210),
            3 => random.Next(500, 600),
            4 => random.Next(900, 1100),
            _ => random.Next(1401, 1800)
        };

        // The ProtosDb is passed along because CreateFleetForTargetBattleScore is public and takes
        // its proto source as a parameter.
        return CreateFleetForTargetBattleScore(targetScore, m_protosDb);
    }

    /// <summary>
    /// Creates a FleetEntity with the specified hull and weapons/armor.
    /// </summary>
    private FleetEntity CreateFleetShip(
        FleetEntityHullProto.ID hullId,
        int gunsT0, int gunsT1, int gunsT2, int gunsT3,
        int armorsT1, int armorsT2)
    {
        // Builds one ship from a hull id and per-tier part counts. The weapon list is filled from
        // the counts exactly as given.
        var hull = m_protosDb.GetOrThrow<FleetEntityHullProto>(hullId);

        // Create weapons array
        var weaponsArray = new Mafi.Collections.Lyst<FleetWeaponProto>();
        // AddRepeated adds the same weapon proto as many times as the count, so a count of 0 adds
        // nothing.
        weaponsArray.AddRepeated(m_protosDb.GetOrThrow<FleetWeaponProto>(Mafi.Base.Ids.Fleet.Weapons.Gun0), gunsT0);
        weaponsArray.AddRepeated(m_protosDb.GetOrThrow<FleetWeaponProto>(Mafi.Base.Ids.Fleet.Weapons.Gun1), gunsT1);
        weaponsArray.AddRepeated(m_protosDb.GetOrThrow<FleetWeaponProto>(Mafi.Base.Ids.Fleet.Weapons.Gun2), gunsT2);
        weaponsArray.AddRepeated(m_protosDb.GetOrThrow<FleetWeaponProto>(Mafi.Base.Ids.Fleet.Weapons.Gun3), gunsT3);

        // Create parts array
        var partsArray = new Mafi.Collections.Lyst<FleetEntityPartProto>();
        // Get maximum weapon and armor slots for this hull type
        var hullSlots = new Dictionary<FleetEntityHullProto.ID, (int ArmorSlots, int WeaponSlots)>
        {
            { Mafi.Base.Ids.Fleet.Hulls.Scout, (0, 6) },
            { Mafi.Base.Ids.Fleet.Hulls.Patrol, (2, 2) },
            { Mafi.Base.Ids.Fleet.Hulls.Cruiser, (3, 4) },
            { Mafi.Base.Ids.Fleet.Hulls.Battleship, (4, 6) }
        };

        // Hulls missing from this table get zero armor and weapon slots.
        var (maxArmorSlots, maxWeaponSlots) = hullSlots.TryGetValue(hullId, out var slots) 
            ? slots 
            : (0, 0);

        // Constrain weapon arrangements to stay within hull limits
        int totalWeapons = gunsT0 + gunsT1 + gunsT2 + gunsT3;
        // Slots are handed out lowest tier first, so higher-tier counts are trimmed before lower
        // ones when the total exceeds the hull's limit.
        int remainingWeaponSlots = Math.Min(totalWeapons, maxWeaponSlots);

        // Prioritize lower tier weapons and adjust counts down if needed
        gunsT0 = Math.Min(gunsT0, remainingWeaponSlots);
        remainingWeaponSlots -= gunsT0;
        gunsT1 = Math.Min(gunsT1, remainingWeaponSlots);
        remainingWeaponSlots -= gunsT1;
        gunsT2 = Math.Min(gunsT2, remainingWeaponSlots);
        remainingWeaponSlots -= gunsT2;
        gunsT3 = Math.Min(gunsT3, remainingWeaponSlots);

        // Constrain armor arrangements to stay within hull limits
        int totalArmor = armorsT1 + armorsT2;
        // Armor is trimmed to the hull's slots, lowest tier first. For a Patrol hull (2 slots)
        // asked for 2 T1 and 1 T2, only 2 slots are available, giving 2 T1 and 0 T2.
        int remainingArmorSlots = Math.Min(totalArmor, maxArmorSlots);

        // Prioritize lower tier armor and adjust counts down if needed
        armorsT1 = Math.Min(armorsT1, remainingArmorSlots);
        armorsT2 = Math.Min(armorsT2, remainingArmorSlots - armorsT1);

        // Only add armor if hull can have armor
        if (maxArmorSlots > 0)
        {
            // Armor parts are added only for hulls with armor slots; a Scout hull or an unknown
            // hull gets an empty parts list.
            partsArray.AddRepeated(m_protosDb.GetOrThrow<FleetEntityPartProto>(Mafi.Base.Ids.Fleet.Armor.ArmorT1), armorsT1);
            partsArray.AddRepeated(m_protosDb.GetOrThrow<FleetEntityPartProto>(Mafi.Base.Ids.Fleet.Armor.ArmorT2), armorsT2);
        }
        
        // Create the ship entity
        return new FleetEntity(
            hull,
            weaponsArray.ToImmutableArray(),
            partsArray.ToImmutableArray());
    }
    
    /// <summary>
    /// Creates a battle fleet targeting a specific battle score
    /// </summary>
    /// <param name="targetScore">The target battle score for the fleet</param>
    /// <returns>A BattleFleet object with the appropriate composition</returns>
    public BattleFleet CreateFleetForTargetBattleScore(int targetScore, ProtosDb protosDb)
    {
        // Adds ships until the fleet's summed GetBattleScore reaches 80% of the target. Each
        // attempt picks an affordable hull, then weapons and armor within a budget carved from the
        // remaining score. An attempt that cannot fit a gun adds no ship. When no attempt adds
        // one, the returned fleet is empty.
        var fleet = new BattleFleet("COIE Enemies");
        int currentScore = 0;

        // Hull, weapon and armor costs are compared against the remaining target score, not
        // against ProtosDb data.
        var random = new Random();
        int constructionLoops = 0;
        
        // Define fleet hull options
        var hullOptions = new[] {
            (HullId: Mafi.Base.Ids.Fleet.Hulls.Scout, Cost: 40, MaxArmor: 0, MaxWeapons: 6),
            (HullId: Mafi.Base.Ids.Fleet.Hulls.Patrol, Cost: 50, MaxArmor: 2, MaxWeapons: 2),
            (HullId: Mafi.Base.Ids.Fleet.Hulls.Cruiser, Cost: 100, MaxArmor: 3, MaxWeapons: 4),
            (HullId: Mafi.Base.Ids.Fleet.Hulls.Battleship, Cost: 200, MaxArmor: 4, MaxWeapons: 6)
        };

        // Define weapon options
        var weaponOptions = new[] {
            (WeaponId: Mafi.Base.Ids.Fleet.Weapons.Gun0, Cost: 30, MaxPerHull: 4, MinTier: 1),
            (WeaponId: Mafi.Base.Ids.Fleet.Weapons.Gun1, Cost: 47, MaxPerHull: 3, MinTier: 2),
            (WeaponId: Mafi.Base.Ids.Fleet.Weapons.Gun2, Cost: 156, MaxPerHull: 2, MinTier: 3),
            (WeaponId: Mafi.Base.Ids.Fleet.Weapons.Gun3, Cost: 326, MaxPerHull: 1, MinTier: 5)
        };

        // Armor, Gun3 and higher-tier weapons are gated by MinTier against a tier inferred from
        // the target score: up to 200 is 1, up to 399 is 2, up to 599 is 3, up to 799 is 4, and
        // above that 5. Fleet tier 3 targets (500 to 599) infer 3, and fleet tier 4 targets (900
        // and above) infer 5.
        var armorOptions = new[] {
            (ArmorId: Mafi.Base.Ids.Fleet.Armor.ArmorT1, Cost: 262, MaxPerHull: 2, MinTier: 3),
            (ArmorId: Mafi.Base.Ids.Fleet.Armor.ArmorT2, Cost: 788, MaxPerHull: 1, MinTier: 5)
        };
        
        // Allow high-cost late game stuff only at tank score threshold theorycraftcoi.wiki.gg/wiki/Enemies#:~:text=%60600-799-,Enemy%20Placed,% 
        int inferredTier = targetScore switch
        {
            <= 200 => 1,
            <= 399 => 2,
            <= 599 => 3,
            <= 799 => 4,
            _ => 5
        };

        // Build up until within 20% of the target Power Score, but
        // Don't loop more than 200 times.
        var hullProtos = new FleetEntityHullProto[]
        {
            protosDb.GetOrThrow<FleetEntityHullProto>(Mafi.Base.Ids.Fleet.Hulls.Scout),
            protosDb.GetOrThrow<FleetEntityHullProto>(Mafi.Base.Ids.Fleet.Hulls.Patrol),
            protosDb.GetOrThrow<FleetEntityHullProto>(Mafi.Base.Ids.Fleet.Hulls.Cruiser),
            protosDb.GetOrThrow<FleetEntityHullProto>(Mafi.Base.Ids.Fleet.Hulls.Battleship)
        };
        // remainingScore equals targetScore minus currentScore for the whole attempt. currentScore
        // changes only after a ship is added.
        while (currentScore < targetScore * 0.8 && constructionLoops < 200)
        {
            constructionLoops += 1;

            // Early exit if we're getting close to target
            int remainingScore = targetScore - currentScore;
            // Stops when under 30 points remain and at least 70% of the target is reached, since
            // the cheapest hull costs 40.
            if (remainingScore < 30 && currentScore >= targetScore * 0.7)
            {
                break;
            }

            // Filter hull options based on remaining budget
            var affordableHulls = hullOptions.Where(h => h.Cost <= remainingScore
                                                         && !(h.HullId == Mafi.Base.Ids.Fleet.Hulls.Battleship
                                                              && targetScore < 900)).ToArray();
            // Battleships are allowed only for targets of 900 or more. When even the Scout's cost
            // of 40 exceeds the remaining score, nothing is affordable and the loop ends.
            if (!affordableHulls.Any()) break;

            // Select a random hull
            var selectedHull = affordableHulls[random.Next(affordableHulls.Length)];

            // Determine weapon slots for this hull
            int gunsT0 = 0, gunsT1 = 0, gunsT2 = 0, gunsT3 = 0, armorsT1 = 0, armorsT2 = 0;
            float totalProjectileDamage = 0f;
            int maxGunRangeForThisFleetEntity = 0;
            int entityScore = selectedHull.HullId == hullProtos[0].Id ? 800
             : selectedHull.HullId == hullProtos[1].Id ? 1000
             : selectedHull.HullId == hullProtos[2].Id ? 2000
             : selectedHull.HullId == hullProtos[3].Id ? 4000 : 0;

            // Cost for this fleet entity is capped at half of the score still left
            int costForFleetEntity = Math.Min(remainingScore - selectedHull.Cost, (targetScore - currentScore) / 2); 

            // Weapons - add within limits of both hull and budget
            int weaponSlotsUsed = 0;
            // Gun3 needs an inferred tier of 5 and a target of at least 900. Sorting by cost makes
            // the cheapest gun the first one offered.
            var filteredWeaponOptions = weaponOptions
                .Where(w => w.MinTier <= inferredTier && !(w.WeaponId == Mafi.Base.Ids.Fleet.Weapons.Gun3 
                                                           && targetScore < 900));
            var weaponsSortedByCost = filteredWeaponOptions.OrderBy(w => w.Cost).ToArray(); 
            bool atLeastOneGunAdded = false;
            // costForFleetEntity is the smaller of the score left after the hull and half the
            // remaining score. For 100 remaining and a Cruiser costing 100 it is 0, every gun gets
            // 0 slots, and the attempt is skipped.
            foreach (var weapon in weaponsSortedByCost)
            {
                // The slot limit is the weapon's per-hull cap, bounded by the hull's weapon slots
                // still free.
                int maxSlots = Math.Min(weapon.MaxPerHull, selectedHull.MaxWeapons - weaponSlotsUsed);
                // This is ceiling division, so any positive budget allows at least one gun. A
                // budget of 10 allows one Gun0 costing 30, since (10 + 29) / 30 = 1.
                maxSlots = Math.Min(maxSlots, (costForFleetEntity+weapon.Cost-1) / weapon.Cost);

                if (maxSlots <= 0) continue;
                
                // The upper bound is at most 2 and Random.Next excludes it, so each weapon type
                // adds no more than one gun. The first gun added is always 1; later types draw 0,
                // or 0 or 1 when the inferred tier is 4 or more.
                int count = random.Next(atLeastOneGunAdded ? 0 : 1, Math.Min(maxSlots+1, inferredTier >= 4 ? 2 : 1));
                // A 0 draw still becomes a gun 40% of the time, so later weapon types are added
                // more often than the raw draw alone allows.
                if(count == 0 && random.NextDouble() < 0.4) count = 1;
                if (count == 0) continue;

                weaponSlotsUsed += count;
                atLeastOneGunAdded = true;

                // Stat tweaking per gun
                float gunProjectileDmg = weapon.WeaponId.Value switch
                {
                    "Gun0" => 18.33f,
                    "Gun1" => 25.78f,
                    "Gun2" => 66.67f,
                    "Gun3" => 112.5f,
                    _ => 0f
                };
                int gunFireRate = weapon.WeaponId.Value switch
                {
                    "Gun0" => 120,
                    "Gun1" => 160,
                    "Gun2" => 450,
                    "Gun3" => 900,
                    _ => 0
                };
                int gunRange = weapon.WeaponId.Value switch
                {
                    "Gun0" => 13,
                    "Gun1" => 15,
                    "Gun2" => 20,
                    "Gun3" => 25,
                    _ => 0
                };
                
                // Summed damage and the longest range reduce the armor budget. One Gun0
                // contributes 18.33 × 13 / 10, truncated to 23 points.
                totalProjectileDamage += count * gunProjectileDmg;
                entityScore += count * gunFireRate;
                maxGunRangeForThisFleetEntity = Math.Max(maxGunRangeForThisFleetEntity, gunRange);
                if (weapon.WeaponId == Mafi.Base.Ids.Fleet.Weapons.Gun0) gunsT0 = count;
                else if (weapon.WeaponId == Mafi.Base.Ids.Fleet.Weapons.Gun1) gunsT1 = count;
                else if (weapon.WeaponId == Mafi.Base.Ids.Fleet.Weapons.Gun2) gunsT2 = count;
                else if (weapon.WeaponId == Mafi.Base.Ids.Fleet.Weapons.Gun3) gunsT3 = count;
            }

            // A hull that cannot fit even one gun is dropped, and the loop tries again with a
            // fresh random hull.
            if (!atLeastOneGunAdded)
            {
                // If we can't afford any weapons, continue to the next hull attempt
                continue;
            }

            // Recalculate remaining score after weapons
            // This makes health more expensive when we have more dmg
            int remainingScoreForArmor = Math.Min(
                remainingScore - selectedHull.Cost - (int)(totalProjectileDamage * maxGunRangeForThisFleetEntity / 10f),
                (targetScore - currentScore) / 2);

            // Armor
            int armorSlotsUsed = 0;
            // ArmorT1 needs an inferred tier of 3. ArmorT2 needs tier 5 and a target of 900 or
            // more. Below an inferred tier of 3, ships get no armor.
            var filteredArmorOptions = armorOptions
                .Where(a => a.MinTier <= inferredTier 
                            && !(a.ArmorId == Mafi.Base.Ids.Fleet.Armor.ArmorT2 
                            && targetScore < 900));
            var sortedByCost = filteredArmorOptions.OrderBy(a => a.Cost).ToArray();
            foreach (var armor in sortedByCost)
            {
                if (selectedHull.MaxArmor == 0) break; // Skip for no-armor hulls
                // For a target of 550, a Patrol hull and one Gun0, the armor budget is min(550 -
                // 50 - 23, 275) = 275. ArmorT1 then gets min(2, 2, (275 + 261) / 262) = 2 slots.
                int maxSlots = Math.Min(armor.MaxPerHull, selectedHull.MaxArmor - armorSlotsUsed);
                // Ceiling division again: any positive armor budget permits one part, even though
                // a part costs 262 or 788.
                maxSlots = Math.Min(maxSlots, (remainingScoreForArmor+armor.Cost-1) / armor.Cost);

                if (maxSlots <= 0) continue;
                // Below an inferred tier of 4 the count may be 0; from tier 4 at least one part is
                // drawn whenever a slot is affordable.
                int count = random.Next(inferredTier < 4 ? 0 : 1, maxSlots+1);
                // A 0 draw becomes one part 50% of the time when the hull still has a free armor
                // slot.
                if(count == 0 && selectedHull.MaxArmor > armorSlotsUsed && random.NextDouble() < 0.5) count = 1;
                if (count == 0) continue;

                armorSlotsUsed += count;
                int hpPerPart = armor.ArmorId == Mafi.Base.Ids.Fleet.Armor.ArmorT1 ? 250: 750;
                entityScore += count * hpPerPart;

                if (armor.ArmorId == Mafi.Base.Ids.Fleet.Armor.ArmorT1) armorsT1 = count;
                else if (armor.ArmorId == Mafi.Base.Ids.Fleet.Armor.ArmorT2) armorsT2 = count;
            }

            // Create the ship and add it to the fleet
            var ship = CreateFleetShip(
                selectedHull.HullId,
                gunsT0, gunsT1, gunsT2, gunsT3,
                armorsT1, armorsT2);

            // The ship is added before its score is checked, so the ship that first crosses 80% of
            // the target is kept.
            fleet.AddEntity(ship);

            // Update our tracking of current score
            int shipScore = ship.GetBattleScore();
            currentScore += shipScore;
            // A ship scoring 0 ends the loop, since adding more ships like it would not raise
            // currentScore.
            if (shipScore == 0 || currentScore >= (targetScore * 0.8))
                break;
        }
        
        // The fleet can overshoot the target, because the only caps are the hull cost and half the
        // remaining score per component.
        return fleet;
    }

    /// <summary>
    /// Picks a uniformly random free location whose cached home distance lies in [min, max], sets
    /// the entity proto on it, and returns it so callers can set graphics. When none qualifies it
    /// throws and leaves the map unchanged.
    /// </summary>
    public WorldMapLocation FindPlaceToPutEntity(EntityProto.ID entityId, int minDistanceFromHome, int maxDistanceFromHome)
    {
        var suitableLocations = GetSuitableLocations(minDistanceFromHome, maxDistanceFromHome);
        if (suitableLocations.Count == 0)
        {
            throw new InvalidOperationException($"No suitable location found for entity: {entityId}, try relaxing map settings.");
        }
        // NextInt(count) indexes the candidate list, so candidate order, which follows
        // m_currentMap.Locations, affects which location a given seed picks.
        var location = suitableLocations[m_randomGenerator.NextInt(suitableLocations.Count)];
        SetEntityProto(entityId, location);
        return location;
    }

    /// <summary>
    /// Entity and technology go to the same location, which then holds both an entity proto and
    /// loot; GenerateWorldEvents later skips it.
    /// </summary>
    public void FindPlaceToPutEntityPair(EntityProto.ID entityId, Proto.ID techId, int minDistanceFromHome, int maxDistanceFromHome)
    {
        var suitableLocations = GetSuitableLocations(minDistanceFromHome, maxDistanceFromHome);
        if (suitableLocations.Count == 0)
            throw new InvalidOperationException($"No suitable location found for entity pair: {entityId} {techId}, try relaxing map settings.");
        var location = suitableLocations[m_randomGenerator.NextInt(suitableLocations.Count)];
        SetEntityProto(entityId, location);
        SetTechnologyProto(techId, location);
    }

    /// <summary>
    /// Only a technology unlock is stored, inside the location's loot. That marks the location as
    /// occupied for later placements and as skipped by the event pass.
    /// </summary>
    public WorldMapLocation FindPlaceToPutTechnology(Proto.ID technologyId, int minDistanceFromHome, int maxDistanceFromHome)
    {
        var suitableLocations = GetSuitableLocations(minDistanceFromHome, maxDistanceFromHome);
        if (suitableLocations.Count == 0)
            throw new InvalidOperationException($"No suitable location found for technology: {technologyId}, try relaxing map settings.");
        var location = suitableLocations[m_randomGenerator.NextInt(suitableLocations.Count)];
        SetTechnologyProto(technologyId, location);
        return location;
    }

    /// <summary>
    /// Collects the free locations (no entity, proto or loot, not home) whose distance from home lies within the given range.
    /// </summary>
    private Lyst<WorldMapLocation> GetSuitableLocations(int minDistanceFromHome, int maxDistanceFromHome)
    {
        // The range is inclusive at both ends, so a location exactly on a band limit is a
        // candidate for both neighbouring bands. Unreachable locations hold int.MaxValue and never
        // fall inside a range.
        var suitableLocations = new Lyst<WorldMapLocation>();
        foreach (var location in m_currentMap.Locations)
        {
            // Any entity proto, mine or not, disqualifies a location, so two placements never
            // share a spot except through the pair method.
            if (location.Entity.HasValue || location.EntityProto.HasValue || location.Loot.HasValue) continue;
            if (location.Id == m_currentMap.HomeLocation.Id) continue;

            int distance = Distances[location.Id];
            if (distance < minDistanceFromHome || distance > maxDistanceFromHome) continue;

            suitableLocations.Add(location);
        }
        return suitableLocations.ToLyst();
    }

    /// <summary>
    /// Runs a shortest path search from the given location and returns its distance to the home location, or -1 if home is unreachable.
    /// </summary>
    public int CalculateDistanceToHome(WorldMapLocId startId)
    {
        // Works in the shared Distances dictionary: every entry is reset to int.MaxValue and then
        // filled with distances from startId. The home-based values written by
        // cacheAllDistancesFromHome are replaced.
        if (m_currentMap.LocationsDict.IsEmpty()) throw new Exception("Map dictionary is empty! Fix this.");

        foreach (var locId in m_currentMap.LocationsDict.Keys) Distances[locId] = int.MaxValue;
        Distances[startId] = 0;
        // The sorted set acts as a priority queue ordered by distance first, so Min is always the
        // closest unsettled location.
        var queue = new SortedSet<(int Distance, WorldMapLocId LocId)> { (0, startId) };

        while (queue.Any())
        {
            var (distance, currentId) = queue.Min;
            queue.Remove(queue.Min);
            // Returns as soon as home is taken from the queue, since its distance is final at that
            // point; locations not yet reached keep int.MaxValue.
            if (currentId == m_currentMap.HomeLocation.Id) return distance;

            foreach (var neighbor in m_currentMap.NeighborsOf(m_currentMap.LocationsDict[currentId]))
            {
                int newDistance = distance + ComputeDistance(m_currentMap.LocationsDict[currentId], neighbor);
                if (newDistance < Distances[neighbor.Id])
                {
                    // The stale queue entry is removed before re-adding with the shorter distance,
                    // so each location appears in the queue at most once.
                    queue.Remove((Distances[neighbor.Id], neighbor.Id));
                    Distances[neighbor.Id] = newDistance;
                    queue.Add((newDistance, neighbor.Id));
                }
            }
        }
        // -1 means the queue emptied without reaching home, so startId and home are not connected.
        return -1;
    }

    /// <summary>
    /// Fills the Distances dict with the shortest path distance of every location from the home location.
    /// </summary>
    private void cacheAllDistancesFromHome()
    {
        // Fills Distances for the current map with a full shortest-path search from home. It must
        // run after the home location and all connections are set, and before any placement or
        // event code reads the dictionary.
        if (m_currentMap.LocationsDict.IsEmpty()) throw new Exception("Map dictionary is empty! Fix this.");

        var homeId = m_currentMap.HomeLocation.Id;
        foreach (var locId in m_currentMap.LocationsDict.Keys) Distances[locId] = int.MaxValue;
        Distances[homeId] = 0;
        // Unlike CalculateDistanceToHome this search never stops early, so every reachable
        // location ends with its final distance. Unreachable ones stay at int.MaxValue.
        var queue = new SortedSet<(int Distance, WorldMapLocId LocId)> { (0, homeId) };

        while (queue.Any())
        {
            var (distance, currentId) = queue.Min;
            // Removing Min before expanding it means a location's distance is final when it is
            // expanded, because edge lengths are never negative.
            queue.Remove(queue.Min);

            foreach (var neighbor in m_currentMap.NeighborsOf(m_currentMap.LocationsDict[currentId]))
            {
                int newDistance = distance + ComputeDistance(m_currentMap.LocationsDict[currentId], neighbor);
                if (newDistance < Distances[neighbor.Id])
                {
                    queue.Remove((Distances[neighbor.Id], neighbor.Id));
                    Distances[neighbor.Id] = newDistance;
                    queue.Add((newDistance, neighbor.Id));
                }
            }
        }
    }

    /// <summary>
    /// Edge length is the straight-line distance between the two positions, rounded to an int. Path
    /// lengths are sums of these rounded edges, so they can differ slightly from exact sums.
    /// </summary>
    private static int ComputeDistance(WorldMapLocation loc1, WorldMapLocation loc2)
    {
        return (loc1.Position - loc2.Position).Length.ToIntRounded();
    }
}
