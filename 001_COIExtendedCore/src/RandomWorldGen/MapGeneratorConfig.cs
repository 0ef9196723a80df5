using System;
using System.Collections.Generic;
using System.Drawing;

namespace COIExtended.Core.RandomWorldGen;

/// <summary>
/// Configuration settings for random map generation in Captain of Industry.
/// Controls parameters for sector generation, points of interest, connections, and loot distribution.
/// </summary>
public class MapGeneratorConfig
{
    #region Default Configuration Constants

    /// <summary>
    /// Default number of sectors: 4 sectors.
    /// </summary>
    public const int DEFAULT_NUM_OF_SECTORS = 4;

    /// <summary>
    /// Default sector connectivity: Sectors can connect.
    /// </summary>
    public const bool DEFAULT_CAN_SECTORS_CONNECT = true;

    /// <summary>
    /// Default starting explored: Map starts unexplored.
    /// </summary>
    public const bool DEFAULT_MAP_START_EXPLORED = false;

    /// <summary>
    /// Default minimum connection distance: 150 units between connected points.
    /// </summary>
    public const int DEFAULT_MIN_CONNECTION_DISTANCE = 150;

    /// <summary>
    /// Default maximum connection distance: 300 units between connected points.
    /// </summary>
    public const int DEFAULT_MAX_CONNECTION_DISTANCE = 300;

    /// <summary>
    /// Default minimum point distance: 150 units minimum spacing between any points.
    /// </summary>
    public const int DEFAULT_MIN_POINT_DISTANCE = 150;

    /// <summary>
    /// Default maximum point distance: 250 units maximum spacing between points.
    /// </summary>
    public const int DEFAULT_MAX_POINT_DISTANCE = 250;

    /// <summary>
    /// Default map width: 4250 units.
    /// </summary>
    public const int DEFAULT_MAP_GRID_SIZE_X = 4250;

    /// <summary>
    /// Default map height: 4250 units.
    /// </summary>
    public const int DEFAULT_MAP_GRID_SIZE_Y = 4250;

    /// <summary>
    /// Default point count: 200 points on the map.
    /// </summary>
    public const int DEFAULT_MAP_POINT_COUNT = 200;

    /// <summary>
    /// Default edge buffer: 750 units from map edges.
    /// </summary>
    public const int DEFAULT_MAP_EDGE_BUFFER = 750;

    /// <summary>
    /// Default max point connections: 5 connections per point.
    /// </summary>
    public const int DEFAULT_MAX_POINT_CONNECTIONS = 5;

    /// <summary>
    /// Default min point connections: 2 connections per point.
    /// </summary>
    public const int DEFAULT_MIN_POINT_CONNECTIONS = 2;
    /// <summary>
    /// Default max angle deviation (from straight line) for newly spawned branches.
    /// 0 = straight line, 10 = up to 10 degrees deviation from parent direction.
    /// </summary>
    public const int DEFAULT_MAX_BRANCH_ANGLE_DEVIATION = 10;

    /// <summary>
    /// Default mines score multiplier: 1 (no change from vanilla).
    /// </summary>
    public const int DEFAULT_MINES_MULTIPLIER = 1;

    /// <summary>
    /// Default map shape: Rectangle shape.
    /// </summary>
    public const ShapeType DEFAULT_MAP_SHAPE = ShapeType.Rectangle;

    /// <summary>
    /// Default ship building enabled: Ships can always be built.
    /// </summary>
    public const bool DEFAULT_ENABLE_SHIP_BUILDING = true;

    /// <summary>
    /// Default world map mode: Use COIExtended's map generation.
    /// </summary>
    public const bool DEFAULT_USE_DEFAULT_MAP = false;

    /// <summary>
    /// Default nothing found frequency: 40% chance to find nothing.
    /// </summary>
    public const float DEFAULT_NOTHING_FOUND_FREQUENCY = 0.4f;

    /// <summary>
    /// Default loot multiplier: 1.0 (no multiplication).
    /// </summary>
    public const float DEFAULT_LOOT_MULTIPLIER = 1f;

    /// <summary>
    /// Default advanced loot multiplier: 0.5 (50% of overall loot).
    /// </summary>
    public const float DEFAULT_ADVANCED_LOOT_MULTIPLIER = 0.5f;

    /// <summary>
    /// Default basic loot multiplier: 1.0 (100% of overall loot).
    /// </summary>
    public const float DEFAULT_BASIC_LOOT_MULTIPLIER = 1f;

    /// <summary>
    /// Default raw loot multiplier: 1.0 (100% of overall loot).
    /// </summary>
    public const float DEFAULT_RAW_LOOT_MULTIPLIER = 1f;

    /// <summary>
    /// Default fuel loot multiplier: 1.0 (100% of overall loot).
    /// </summary>
    public const float DEFAULT_FUEL_LOOT_MULTIPLIER = 1f;

    /// <summary>
    /// Default food loot multiplier: 1.0 (100% of overall loot).
    /// </summary>
    public const float DEFAULT_FOOD_LOOT_MULTIPLIER = 1f;

    /// <summary>
    /// Default pirate nothing found frequency: 0% chance (always find something).
    /// </summary>
    public const float DEFAULT_PIRATE_NOTHING_FOUND_FREQUENCY = 0f;

    /// <summary>
    /// Default pirate loot multiplier: 1.0 (no multiplication).
    /// </summary>
    public const float DEFAULT_PIRATE_LOOT_MULTIPLIER = 1f;

    /// <summary>
    /// Default loot generation mode: Use COIExtended loot system.
    /// </summary>
    public const bool DEFAULT_USE_CLASSIC_LOOT_GENERATION = false;

    /// <summary>
    /// Default radiated loot setting: Don't use radiated loot in generation.
    /// </summary>
    public const bool DEFAULT_USE_RADIATED_LOOT_GENERATION = false;

    #endregion

    #region Configuration Properties

    /// <summary>
    /// These are backing fields rather than auto-properties because the grid-size setters must also
    /// recenter Home in StaticLocations.
    /// </summary>
    private int _mapGridSizeX = DEFAULT_MAP_GRID_SIZE_X;
    private int _mapGridSizeY = DEFAULT_MAP_GRID_SIZE_Y;
    /// <summary>
    /// Null means "no seed yet"; the MapSeed getter fills it on first read.
    /// </summary>
    private string _mapSeed = null;

    /// <summary>
    /// Map width in grid units.
    /// Larger maps provide more room for point placement and connections.
    /// </summary>
    public int MapGridSizeX
    {
        // Setting X or Y recenters StaticLocations[0], so index 0 must stay the Home point.
        get => _mapGridSizeX;
        set
        {
            _mapGridSizeX = value;
            UpdateHomeLocationFromGridSize();
        }
    }

    /// <summary>
    /// Map height in grid units.
    /// Larger maps provide more room for point placement and connections.
    /// </summary>
    public int MapGridSizeY
    {
        get => _mapGridSizeY;
        set
        {
            _mapGridSizeY = value;
            UpdateHomeLocationFromGridSize();
        }
    }

    /// <summary>
    /// Random seed for map generation. Used to generate random values each time `map-seed` is null.
    /// Default: Random value generated at runtime.
    /// </summary>
    public string MapSeed
    {
        // The seed is generated lazily and then kept. Repeated reads return the same value until
        // it is set again. Setting it to null makes the next read produce a new random seed.
        get => _mapSeed ?? (_mapSeed = GenerateDefaultSeed());
        set => _mapSeed = value;
    }

    #endregion

    #region Configuration Instance

    /// <summary>
    /// Number of sectors to divide the map into.
    /// Valid range: 2-8 sectors.
    /// </summary>
    public int NumOfSectors { get; set; } = DEFAULT_NUM_OF_SECTORS;

    /// <summary>
    /// Whether sectors can be connected besides by radiated sections.
    /// Valid range: true,false.
    /// </summary>
    public bool CanSectorsConnect { get; set; } = DEFAULT_CAN_SECTORS_CONNECT;

    /// <summary>
    /// Whether map should start with explored areas revealed.
    /// true = areas are explored at start, false = areas are unexplored
    /// </summary>
    public bool MapStartExplored { get; set; } = DEFAULT_MAP_START_EXPLORED;

    /// <summary>
    /// Minumum distance between connected points in grid units.
    /// </summary>
    public int MinConnectionDistance { get; set; } = DEFAULT_MIN_CONNECTION_DISTANCE;

    /// <summary>
    /// Maximum distance between connected points in grid units.
    /// </summary>
    public int MaxConnectionDistance { get; set; } = DEFAULT_MAX_CONNECTION_DISTANCE;

    /// <summary>
    /// Minimum distance between any generated points in grid units.
    /// Valid range: 100-2000 units.
    /// </summary>
    public int MinPointDistance { get; set; } = DEFAULT_MIN_POINT_DISTANCE;

    /// <summary>
    /// Maximum distance between any generated points in grid units.
    /// Valid range: 100-2000 units.
    /// </summary>
    public int MaxPointDistance { get; set; } = DEFAULT_MAX_POINT_DISTANCE;

    /// <summary>
    /// Total number of POI points to generate on the map.
    /// Valid range: 50-500 points.
    /// </summary>
    public int MapPointCount { get; set; } = DEFAULT_MAP_POINT_COUNT;

    /// <summary>
    /// Buffer distance from map edges where points cannot be placed.
    /// </summary>
    public int MapEdgeBuffer { get; set; } = DEFAULT_MAP_EDGE_BUFFER;

    /// <summary>
    /// Maximum number of connections per point in this sector.
    /// Valid range: 2-10 connections.
    /// </summary>
    public int MaxPointConnections { get; set; } = DEFAULT_MAX_POINT_CONNECTIONS;

    /// <summary>
    /// Minimum number of connections per point in this sector.
    /// Valid range: 1-5 connections.
    /// </summary>
    public int MinPointConnections { get; set; } = DEFAULT_MIN_POINT_CONNECTIONS;

    /// <summary>
    /// Maximum allowed angle deviation in degrees for newly generated branches.
    /// If 0, all branches will be straight lines. Valid range: 0-45 degrees.
    /// </summary>
    public int MaxBranchAngleDeviation { get; set; } = DEFAULT_MAX_BRANCH_ANGLE_DEVIATION;

    public int MinesMultiplier { get; set; } = DEFAULT_MINES_MULTIPLIER;

    public ShapeType MapShape { get; set; } = DEFAULT_MAP_SHAPE;

    /// <summary>
    /// Static locations that won't be randomly generated.
    /// Contains Home location by default based on map center.
    /// </summary>
    public List<Point> StaticLocations { get; } = new List<Point>();

    /// <summary>
    /// Whether ship building functionality is enabled.
    /// If false, ships that cross sections cannot be built, requiring players to use CargoBridges.
    /// </summary>
    public bool EnableShipBuilding { get; set; } = DEFAULT_ENABLE_SHIP_BUILDING;

    /// <summary>
    /// Whether to use the default world map.
    /// If false, uses COIExtended's map generation system.
    /// </summary>
    public bool UseDefaultMap { get; set; } = DEFAULT_USE_DEFAULT_MAP;

    /// <summary>
    /// Whether to use classic loot generation system.
    /// If false, uses COIExtended's loot generation system.
    /// </summary>
    public bool UseClassicLootGeneration { get; set; } = DEFAULT_USE_CLASSIC_LOOT_GENERATION;

    /// <summary>
    /// Whether to include radiated loot in generation.
    /// Only applies when UseClassicLootGeneration is false.
    /// </summary>
    public bool UseRadiatedLootInGeneration { get; set; } = DEFAULT_USE_RADIATED_LOOT_GENERATION;

    /// <summary>
    /// Default frequency (0.0-1.0) that a location is "nothing found".
    /// 0 = always find something, 1 = never find anything.
    /// </summary>
    public float NothingFoundFrequency { get; set; } = DEFAULT_NOTHING_FOUND_FREQUENCY;

    /// <summary>
    /// Global loot amount multiplier (all loot types).
    /// </summary>
    public float LootMultiplier { get; set; } = DEFAULT_LOOT_MULTIPLIER;

    /// <summary>
    /// Advanced loot multiplier (multiplies LootMultiplier).
    /// </summary>
    public float AdvancedLootMultiplier { get; set; } = DEFAULT_ADVANCED_LOOT_MULTIPLIER;

    /// <summary>
    /// Basic loot multiplier (multiplies LootMultiplier).
    /// </summary>
    public float BasicLootMultiplier { get; set; } = DEFAULT_BASIC_LOOT_MULTIPLIER;

    /// <summary>
    /// Raw materials loot multiplier (multiplies LootMultiplier).
    /// </summary>
    public float RawLootMultiplier { get; set; } = DEFAULT_RAW_LOOT_MULTIPLIER;

    /// <summary>
    /// Fuel loot multiplier (multiplies LootMultiplier).
    /// </summary>
    public float FuelLootMultiplier { get; set; } = DEFAULT_FUEL_LOOT_MULTIPLIER;

    /// <summary>
    /// Food loot multiplier (multiplies LootMultiplier).
    /// </summary>
    public float FoodLootMultiplier { get; set; } = DEFAULT_FOOD_LOOT_MULTIPLIER;

    /// <summary>
    /// Nothing found frequency for enemy outposts (pirates, raiders, security forces).
    /// Typically 0 (always find loot at these locations).
    /// </summary>
    public float PirateNothingFoundFrequency { get; set; } = DEFAULT_PIRATE_NOTHING_FOUND_FREQUENCY;

    /// <summary>
    /// Loot multiplier specifically for enemy outposts (multiplies LootMultiplier).
    /// </summary>
    public float PirateLootMultiplier { get; set; } = DEFAULT_PIRATE_LOOT_MULTIPLIER;

    #endregion

    #region Constructor and Methods

    /// <summary>
    /// Initializes a new instance of the MapGeneratorConfig class with default values.
    /// </summary>
    private MapGeneratorConfig()
    {
        // Add default static location (Home) based on map center
        StaticLocations.Add(new Point(MapGridSizeX / 2, MapGridSizeY / 2));
    }

    /// <summary>
    /// Creates a MapGeneratorConfig instance with all default values.
    /// </summary>
    /// <returns>A new MapGeneratorConfig with default configuration.</returns>
    public static MapGeneratorConfig CreateDefault()
    {
        // The constructor is private, so outside code gets instances only from CreateDefault
        // (validated) or Instance.
        var config = new MapGeneratorConfig();
        config.ValidateConfiguration();
        return config;
    }

    /// <summary>
    /// Estimates how many locations can fit on the map given the current grid size and POI spacing settings.
    /// Based on Poisson Disk Sampling packing density statistics.
    /// </summary>
    /// <param name="config">The configuration to check. If null, returns 0.</param>
    /// <returns>Estimated maximum number of locations that can fit.</returns>
    public static int EstimateLocationCount(MapGeneratorConfig config)
    {
        // A null config returns 0, so HasEnoughLocations-style checks fail for any positive count.
        if (config == null) return 0;

        // This assumes ValidateConfiguration's rule that the grid exceeds twice the buffer.
        // Otherwise the widths go zero or negative, and two negatives would multiply into a
        // positive area. Defaults: 4250 - 2 * 750 = 2750 per side.
        int usableWidth = config.MapGridSizeX - (2 * config.MapEdgeBuffer);
        int usableHeight = config.MapGridSizeY - (2 * config.MapEdgeBuffer);

        // The product is taken in long so that large grids cannot overflow int. Defaults: 2750 *
        // 2750 = 7,562,500.
        long areaUsable = (long)usableWidth * (long)usableHeight;

        // Use average POI distance as proxy for spacing (more forgiving than max distance)
        int avgPoiSpacing = (config.MinPointDistance + config.MaxPointDistance) / 2;
        // Integer division truncates. Defaults: (150 + 250) / 2 = 200, (150 + 300) / 2 = 225, then
        // (200 + 225) / 2 = 212.
        int avgConnectionDist = (config.MinConnectionDistance + config.MaxConnectionDistance) / 2;
        int avgSpacing = (avgPoiSpacing + avgConnectionDist) / 2;

        // Area per point scaled by a packing density factor of ~0.9069
        long estimatedCapacity = (long)(avgSpacing * avgSpacing * 0.9069);

        // This is zero only when avgSpacing is 0. Defaults: 212 * 212 * 0.9069 = 40,759.7,
        // truncated to 40,759.
        if (estimatedCapacity <= 0)
        {
            // The guard avoids division by zero below; it returns the configured count, which
            // makes HasEnoughLocations true.
            return config.MapPointCount; // Fallback to configured count
        }

        // Defaults: 7,562,500 / 40,759 = 185. The return then clamps to [1, 2 * MapPointCount] =
        // [1, 400], giving 185. That is below the default MapPointCount of 200.
        int estimate = (int)(areaUsable / estimatedCapacity);

        // Cap the estimate at a reasonable maximum (2x configured count)
        return Math.Max(1, Math.Min(estimate, config.MapPointCount * 2));
    }

    /// <summary>
    /// Checks if the current configuration has enough capacity to place the specified number of locations.
    /// </summary>
    /// <returns>True if configured location count is achievable, false if it exceeds capacity.</returns>
    public bool HasEnoughLocations => MapPointCount <= EstimateLocationCount(this);

    /// <summary>
    /// Validates the configuration settings to ensure they are within safe operational limits.
    /// Throws InvalidOperationException if any critical setting is invalid.
    /// </summary>
    public void ValidateConfiguration()
    {
        // Only positivity and min/max ordering are enforced here. The ranges listed in the
        // property docs are not checked.
        if (NumOfSectors <= 0)
            throw new InvalidOperationException("NumOfSectors must be greater than 0");
        if (MapPointCount <= 0)
            throw new InvalidOperationException("MapPointCount must be greater than 0");
        if (MinPointDistance <= 0)
            throw new InvalidOperationException("MinPointDistance must be greater than 0");
        if (MaxPointDistance < MinPointDistance)
            throw new InvalidOperationException("MaxPointDistance must be >= MinPointDistance");
        if (MinConnectionDistance <= 0)
            throw new InvalidOperationException("MinConnectionDistance must be greater than 0");
        if (MaxConnectionDistance < MinConnectionDistance)
            throw new InvalidOperationException("MaxConnectionDistance must be >= MinConnectionDistance");
        // A grid of exactly twice the buffer is rejected, so the usable area in
        // EstimateLocationCount is always at least 1 by 1.
        if (MapGridSizeX <= MapEdgeBuffer * 2)
            throw new InvalidOperationException("MapGridSizeX must be > MapEdgeBuffer * 2");
        if (MapGridSizeY <= MapEdgeBuffer * 2)
            throw new InvalidOperationException("MapGridSizeY must be > MapEdgeBuffer * 2");
        // Together with the next check, MaxPointConnections ends up at least 1 as well.
        if (MaxPointConnections < MinPointConnections)
            throw new InvalidOperationException("MaxPointConnections must be >= MinPointConnections");
        if (MinPointConnections <= 0)
            throw new InvalidOperationException("MinPointConnections must be greater than 0");
    }

    /// <summary>
    /// Resets all settings to default configuration values.
    /// </summary>
    public void Reset()
    {
        // Properties are reset through their setters. The grid-size setters recenter Home, and the
        // list is then rebuilt at the end anyway.
        NumOfSectors = DEFAULT_NUM_OF_SECTORS;
        CanSectorsConnect = DEFAULT_CAN_SECTORS_CONNECT;
        MapStartExplored = DEFAULT_MAP_START_EXPLORED;
        MinConnectionDistance = DEFAULT_MIN_CONNECTION_DISTANCE;
        MaxConnectionDistance = DEFAULT_MAX_CONNECTION_DISTANCE;
        MinPointDistance = DEFAULT_MIN_POINT_DISTANCE;
        MaxPointDistance = DEFAULT_MAX_POINT_DISTANCE;
        MapGridSizeX = DEFAULT_MAP_GRID_SIZE_X;
        MapGridSizeY = DEFAULT_MAP_GRID_SIZE_Y;
        MapPointCount = DEFAULT_MAP_POINT_COUNT;
        MapEdgeBuffer = DEFAULT_MAP_EDGE_BUFFER;
        MaxPointConnections = DEFAULT_MAX_POINT_CONNECTIONS;
        MinPointConnections = DEFAULT_MIN_POINT_CONNECTIONS;
        MaxBranchAngleDeviation = DEFAULT_MAX_BRANCH_ANGLE_DEVIATION;
        MinesMultiplier = DEFAULT_MINES_MULTIPLIER;
        // This does not restore the previous seed; the next read of MapSeed generates a fresh
        // random one.
        MapSeed = null; // Clear seed to regenerate default value
        MapShape = DEFAULT_MAP_SHAPE;
        EnableShipBuilding = DEFAULT_ENABLE_SHIP_BUILDING;
        UseDefaultMap = DEFAULT_USE_DEFAULT_MAP;
        UseClassicLootGeneration = DEFAULT_USE_CLASSIC_LOOT_GENERATION;
        UseRadiatedLootInGeneration = DEFAULT_USE_RADIATED_LOOT_GENERATION;
        NothingFoundFrequency = DEFAULT_NOTHING_FOUND_FREQUENCY;
        LootMultiplier = DEFAULT_LOOT_MULTIPLIER;
        AdvancedLootMultiplier = DEFAULT_ADVANCED_LOOT_MULTIPLIER;
        BasicLootMultiplier = DEFAULT_BASIC_LOOT_MULTIPLIER;
        RawLootMultiplier = DEFAULT_RAW_LOOT_MULTIPLIER;
        FuelLootMultiplier = DEFAULT_FUEL_LOOT_MULTIPLIER;
        FoodLootMultiplier = DEFAULT_FOOD_LOOT_MULTIPLIER;
        PirateNothingFoundFrequency = DEFAULT_PIRATE_NOTHING_FOUND_FREQUENCY;
        PirateLootMultiplier = DEFAULT_PIRATE_LOOT_MULTIPLIER;

        // Reset static locations to default (Home at map center)
        StaticLocations.Clear();
        // Any extra static locations are dropped. Home is put back at index 0, which
        // UpdateHomeLocationFromGridSize relies on.
        StaticLocations.Add(new Point(MapGridSizeX / 2, MapGridSizeY / 2));
    }

    /// <summary>
    /// Generates a default random seed value consisting of 12 alphanumeric characters.
    /// </summary>
    /// <returns>A randomly generated 12-character alphanumeric string.</returns>
    private static string GenerateDefaultSeed()
    {
        // A new Random is created per call, so seeds are not reproducible from run to run.
        Random random = new Random();
        const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
        char[] seedChars = new char[12];

        for (int i = 0; i < seedChars.Length; i++)
        {
            // Each of the 12 characters is drawn from the 36 in chars; Next(36) returns 0 to 35.
            seedChars[i] = chars[random.Next(chars.Length)];
        }

        return new string(seedChars);
    }

    /// <summary>
    /// Updates the Home location static location coordinates to match the current map center.
    /// Called when MapGridSizeX or MapGridSizeY are modified.
    /// </summary>
    private void UpdateHomeLocationFromGridSize()
    {
        // The list is empty while field initializers run, before the constructor adds Home, so
        // index 0 may not exist yet.
        if (StaticLocations.Count > 0)
        {
            StaticLocations[0] = new Point(MapGridSizeX / 2, MapGridSizeY / 2);
        }
    }

    /// <summary>
    /// Returns a string representation of the configuration for logging and debugging purposes.
    /// </summary>
    /// <returns>Formatted string with key configuration parameters.</returns>
    public override string ToString()
    {
        // Only a subset of settings is printed; distances, loot and seed are left out.
        return $"MapConfig(Points:{MapPointCount}, Sectors:{NumOfSectors}, " +
               $"Size:{MapGridSizeX}x{MapGridSizeY}, Connections:{MinPointConnections}-{MaxPointConnections})";
    }

    /// <summary>
    /// Gets or sets the global singleton instance of the map generator configuration.
    /// This instance is used throughout the map generation system for all configuration access.
    /// </summary>
    public static MapGeneratorConfig Instance { get; set; } = new MapGeneratorConfig();
    #endregion
}
