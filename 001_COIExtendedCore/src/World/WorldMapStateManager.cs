/*
 * Adds world-map locations carrying a given entity proto at a chosen distance from the home
 * location, with distance measured along map connections. A lazily rebuilt cache holds each
 * location's shortest path distance from home, the largest reachable distance and five tier
 * thresholds. The spawn methods call EnsureCacheValid before reading it, and the cache is
 * invalidated after a new location is created. TrySpawnAtTier and TrySpawnRandomInRange both
 * funnel into TrySpawnDiscoveredLocation. That method first reuses a random empty location in
 * range and otherwise creates a new one linked to a location in range. Console commands drive
 * these paths, and hand-written serializer methods write the cache fields next to the map manager
 * reference.
 */
namespace COIExtended.Core.World;

using System;
using System.Collections.Generic;
using System.Linq;
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Prototypes;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Mafi.Serialization;
using Mafi.Core.Console;

[GenerateSerializer]
[GlobalDependency(RegistrationMode.AsSelf)]
public class WorldMapStateManager {
  private readonly ProtosDb m_protosDb;
  private readonly WorldMapManager m_worldMapManager;
  private readonly IGameConsole m_console;

  /// <summary>
  /// Maps each location id to its shortest path distance from home. Locations not reachable through
  /// connections keep int.MaxValue.
  /// </summary>
  [DoNotSaveCreateNewOnLoad("new Dict<WorldMapLocId, int>()")]
  private Dict<WorldMapLocId, int> m_cachedDistances;
  
  /// <summary>
  /// Largest finite value in m_cachedDistances, or 0 when nothing besides home is reachable. Zero
  /// makes every spawn method return none.
  /// </summary>
  [DoNotSave(0, null)]
  private int m_cachedMaxDistance;
  
  /// <summary>
  /// Five ascending lower bounds, one per tier 0–4. A tier's range runs from its entry to the next
  /// entry, or to m_cachedMaxDistance for tier 4.
  /// </summary>
  [DoNotSave(0, null)]
  private int[] m_cachedTierLevels;
  
  [DoNotSave(0, null)]
  private bool m_isCacheValid;

  /// <summary>
  /// Serves both as the minimum spacing between a new location and every existing one, and as the
  /// number of placement attempts in tryCreateNewLocation.
  /// </summary>
  private const int MIN_LOCATION_DISTANCE = 50; // Minimum distance between locations

  // Constructor with dependency injection
  public WorldMapStateManager(
      ProtosDb protosDb,
      WorldMapManager worldMapManager,
      IGameConsole console
  ) {
    m_protosDb = protosDb;
    m_worldMapManager = worldMapManager;
    m_console = console;
    // The cache starts empty and marked invalid, so the first query builds it from the current
    // map.
    m_cachedDistances = new Dict<WorldMapLocId, int>();
    m_isCacheValid = false;
  }

  // This method runs after deserialization to reinitialize non-serializable components
  [InitAfterLoad(InitPriority.Low)]
  void initAfterLoad() {
    // Force cache rebuild after load
    m_isCacheValid = false;
    // This is registered from DeserializeData, so it runs after the saved m_isCacheValid has been
    // read. The next query therefore recomputes distances from the loaded map.
    Log.Info("[WorldMapStateManager] Initialized after load");
  }

  #region Console Commands

  /// <summary>
  /// Passes only the proto id, so TrySpawnDiscoveredLocation falls back to its default tier 1–3
  /// range. An unknown id produces the failure message because the proto lookup returns none.
  /// </summary>
  [ConsoleCommand(true, false, null, null)]
  private string MapAddRandomLocation(string entityProtoId = "CoalMine") {
    m_console.WriteLine($"[WorldMapStateManager] Testing spawn of '{entityProtoId}'");
    
    var protoId = new Proto.ID(entityProtoId);
    var result = TrySpawnDiscoveredLocation(protoId);
    
    if (result.HasValue) {
      var location = result.Value;
      m_console.WriteLine($"SUCCESS: Spawned location at {location.Position} with entity '{entityProtoId}'");
      m_console.WriteLine($"Location ID: {location.Id}");
      m_console.WriteLine($"Location State: {location.State}");
      return $"SUCCESS: Location spawned at {location.Position}";
    } else {
      m_console.WriteLine($"FAILED: Could not spawn location for '{entityProtoId}'");
      return "FAILED: Location spawn failed";
    }
  }

  [ConsoleCommand(true, false, null, null)]
  private string MapAddLocationAtTier(string entityProtoId, int tier = 2) {
    m_console.WriteLine($"[WorldMapStateManager] Testing spawn of '{entityProtoId}' at tier {tier}");
    
    var protoId = new Proto.ID(entityProtoId);
    var result = TrySpawnAtTier(protoId, tier);
    
    if (result.HasValue) {
      var location = result.Value;
      // Creating a new location invalidates the cache, so this rebuild is what adds its id to
      // m_cachedDistances. If the id is still missing, the distance prints as -1.
      EnsureCacheValid();
      int distance = m_cachedDistances.TryGetValue(location.Id, out int d) ? d : -1;
      
      m_console.WriteLine($"SUCCESS: Spawned location at {location.Position}");
      m_console.WriteLine($"Location ID: {location.Id}, Distance: {distance}, Tier: {tier}");
      return $"SUCCESS: Location spawned at tier {tier}, distance {distance}";
    } else {
      m_console.WriteLine($"FAILED: Could not spawn location at tier {tier}");
      return $"FAILED: Spawn at tier {tier} failed";
    }
  }

  [ConsoleCommand(true, false, null, null)]
  private string MapAddLocationInRange(string entityProtoId, int minDistance = 100, int maxDistance = 500) {
    m_console.WriteLine($"[WorldMapStateManager] Testing spawn of '{entityProtoId}' in range [{minDistance}, {maxDistance}]");
    
    var protoId = new Proto.ID(entityProtoId);
    // The bounds are clamped inside TrySpawnDiscoveredLocation to at least 0 and at most the
    // cached max distance. The printed actual distance can therefore fall outside the requested
    // numbers only through that clamp or a newly created location.
    var result = TrySpawnRandomInRange(protoId, minDistance, maxDistance);
    
    if (result.HasValue) {
      var location = result.Value;
      EnsureCacheValid();
      int distance = m_cachedDistances.TryGetValue(location.Id, out int d) ? d : -1;
      
      m_console.WriteLine($"SUCCESS: Spawned location at {location.Position}");
      m_console.WriteLine($"Actual distance: {distance} (requested: {minDistance}-{maxDistance})");
      return $"SUCCESS: Location spawned at distance {distance}";
    } else {
      m_console.WriteLine($"FAILED: Could not spawn location in range [{minDistance}, {maxDistance}]");
      return "FAILED: Spawn in range failed";
    }
  }

  [ConsoleCommand(true, false, null, null)]
  private string MapCacheInfo() {
    // The rebuild runs first, so the valid flag printed just below reads true.
    EnsureCacheValid();
    
    m_console.WriteLine("[WorldMapStateManager] Cache Information:");
    m_console.WriteLine($"Cache Valid: {m_isCacheValid}");
    m_console.WriteLine($"Max Distance: {m_cachedMaxDistance}");
    m_console.WriteLine($"Cached Locations: {m_cachedDistances.Count}");
    
    if (m_cachedTierLevels != null && m_cachedTierLevels.Length > 0) {
      m_console.WriteLine("Tier Distances:");
      for (int i = 0; i < m_cachedTierLevels.Length; i++) {
        m_console.WriteLine($"  Tier {i}: {m_cachedTierLevels[i]}");
      }
    }
    
    var map = m_worldMapManager.Map;
    m_console.WriteLine($"Total map locations: {map.Locations.Count()}");
    
    return $"Cache: {m_cachedDistances.Count} locations, Max distance: {m_cachedMaxDistance}";
  }

  [ConsoleCommand(true, false, null, null)]
  private string MapInvalidateCache() {
    m_console.WriteLine("[WorldMapStateManager] Invalidating cache...");
    InvalidateCache();
    m_console.WriteLine($"Cache invalidated. Valid: {m_isCacheValid}");
    return "Cache invalidated";
  }

  [ConsoleCommand(true, false, null, null)]
  private string MapListAvailableEntities() {
    m_console.WriteLine("[WorldMapStateManager] Available WorldMapEntity Protos:");
    
    var allProtos = m_protosDb.All<WorldMapEntityProto>().ToList();
    
    foreach (var proto in allProtos) {
      m_console.WriteLine($"  - {proto.Id}");
    }
    
    m_console.WriteLine($"Total: {allProtos.Count} entity protos available");
    return $"Found {allProtos.Count} entity protos";
  }

  [ConsoleCommand(true, false, null, null)]
  private string MapSpawnMultipleLocations(string entityProtoId, int count = 3, int minTier = 1, int maxTier = 4) {
    m_console.WriteLine($"[WorldMapStateManager] Spawning {count} locations with '{entityProtoId}'");
    
    var protoId = new Proto.ID(entityProtoId);
    int successCount = 0;
    int failCount = 0;
    
    for (int i = 0; i < count; i++) {
      // The tier is drawn inclusive of maxTier. minTier must not exceed maxTier + 1 or Random.Next
      // throws, and values outside 0–4 are clamped by TrySpawnAtTier. Each iteration may create a
      // location, which invalidates the cache, so later iterations work from rebuilt distances.
      int tier = new Random().Next(minTier, maxTier + 1);
      var result = TrySpawnAtTier(protoId, tier);
      
      if (result.HasValue) {
        successCount++;
        m_console.WriteLine($"  [{i+1}/{count}] SUCCESS at tier {tier}: {result.Value.Position}");
      } else {
        failCount++;
        m_console.WriteLine($"  [{i+1}/{count}] FAILED at tier {tier}");
      }
    }
    
    m_console.WriteLine($"Completed: {successCount} succeeded, {failCount} failed");
    return $"Spawned {successCount}/{count} locations";
  }

  #endregion

  #region Cache Management

  private void EnsureCacheValid() {
    if (m_isCacheValid) return;
    
    // Unreachable entries (int.MaxValue) are excluded from the maximum, and DefaultIfEmpty turns
    // an empty set into 0 instead of throwing.
    var map = m_worldMapManager.Map;
    
    // Calculate distances from home location
    m_cachedDistances = calculateDistancesFromHome(map);
    
    // Calculate max distance
    m_cachedMaxDistance = m_cachedDistances.Values.Where(d => d != int.MaxValue).DefaultIfEmpty(0).Max();
    
    // Calculate tier levels (5 tiers: 0-4)
    if (m_cachedMaxDistance > 0) {
      // Tiers are spread over 90% of the max. For a max of 1000 the scaled value is 900, giving
      // thresholds 180, 360, 540, 720, 900.
      m_cachedTierLevels = getTierDistances(m_cachedMaxDistance * 0.9);
    } else {
      // An all-zero array keeps index reads valid, though the spawn methods return none before
      // reading it whenever the max is 0.
      m_cachedTierLevels = new int[5];
    }
    
    m_isCacheValid = true;
    Log.Info($"[WorldMapStateManager] Cache rebuilt - MaxDistance: {m_cachedMaxDistance}, Locations: {map.Locations.Count()}");
  }

  private void InvalidateCache() {
    m_isCacheValid = false;
    Log.Info("[WorldMapStateManager] Cache invalidated");
  }

  #endregion

  #region Location Spawning

  /// <summary>
  /// Returns the location that now holds the proto, or none when the proto is unknown, distances
  /// are unavailable, or no location could be reused or created.
  /// </summary>
  public Option<WorldMapLocation> TrySpawnDiscoveredLocation(
    Proto.ID entityProtoId,
    int minDistance = 0,
    int maxDistance = int.MaxValue,
    string? locationName = null
  ) {
    Log.Info($"[WorldMapStateManager] Attempting to spawn discovered location with entity '{entityProtoId}'");
    
    EnsureCacheValid();
    var map = m_worldMapManager.Map;
    
    // Get the entity proto we want to add
    var entityProtoOption = m_protosDb.Get<WorldMapEntityProto>(entityProtoId);
    if (!entityProtoOption.HasValue) {
      Log.Warning($"[WorldMapStateManager] Entity proto '{entityProtoId}' not found!");
      return Option<WorldMapLocation>.None;
    }
    
    var entityProto = entityProtoOption.Value;
    
    // Check if we have valid distances
    if (m_cachedMaxDistance == 0) {
      // A max of 0 means no location other than home is reachable, so no distance range can be
      // formed.
      Log.Warning("[WorldMapStateManager] Could not calculate map distances!");
      return Option<WorldMapLocation>.None;
    }
    
    // Determine distance range
    if (minDistance == 0 && maxDistance == int.MaxValue) {
      // Use middle tiers (1-3) by default
      minDistance = m_cachedTierLevels[1];
      // The defaults apply only when both bounds equal their parameter defaults, so an explicit
      // 0..int.MaxValue request also lands here. With thresholds 180/360/540/720/900 the range
      // becomes 360–720.
      maxDistance = m_cachedTierLevels[3];
    }
    
    minDistance = Math.Max(minDistance, 0);
    // Capping at the cached max also keeps unreachable locations, stored as int.MaxValue, out of
    // every range.
    maxDistance = Math.Min(maxDistance, m_cachedMaxDistance);
    
    // Try to find empty location in range
    var emptyLocation = tryFindEmptyLocation(map, m_cachedDistances, minDistance, maxDistance);
    
    if (emptyLocation.HasValue) {
      Log.Info($"[WorldMapStateManager] Found empty location {emptyLocation.Value.Id} for '{entityProtoId}'");
      
      // Add entity to existing empty location
      addEntityToLocation(emptyLocation.Value, entityProto);
      
      // Reusing a location adds no location or connection, so the cached distances stay correct
      // and the cache is not invalidated.
      return emptyLocation;
    }
    
    // No empty location, create a new satellite location
    string name = locationName ?? entityProto.Strings.Name.TranslatedString;
    
    // The name comes from the caller or else from the proto's translated name, and
    // tryCreateNewLocation appends a suffix to it.
    var newLocation = tryCreateNewLocation(map, m_cachedDistances, minDistance, maxDistance, name);
    
    if (newLocation.HasValue) {
      // Add entity to new location
      addEntityToLocation(newLocation.Value, entityProto);
      
      Log.Info($"[WorldMapStateManager] Created new location for '{entityProtoId}' at {newLocation.Value.Position}");
      // A new location and connection change the graph, so distances must be recomputed on the
      // next query.
      InvalidateCache(); // New location invalidates our cache
    } else {
      Log.Warning($"[WorldMapStateManager] Failed to spawn location for '{entityProtoId}'");
    }
    
    return newLocation;
  }

  public Option<WorldMapLocation> TrySpawnAtTier(
    Proto.ID entityProtoId,
    int tier,
    string? locationName = null
  ) {
    EnsureCacheValid();
    
    if (m_cachedMaxDistance == 0) {
      Log.Warning("[WorldMapStateManager] Could not calculate map distances!");
      return Option<WorldMapLocation>.None;
    }
    
    // Out-of-range tiers are clamped, not rejected, so tier 7 becomes 4 and tier -1 becomes 0.
    tier = MafiMath.Clamp(tier, 0, 4);
    
    int minDistance = m_cachedTierLevels[tier];
    // Tier 4 is bounded by the real max, not the 90% threshold. With a max of 1000, tier 4 spans
    // 900–1000 and tier 2 spans 540–720.
    int maxDistance = tier < 4 ? m_cachedTierLevels[tier + 1] : m_cachedMaxDistance;
    
    return TrySpawnDiscoveredLocation(entityProtoId, minDistance, maxDistance, locationName);
  }

  /// <summary>
  /// Forwards unchanged, so the clamping and default-range rules of TrySpawnDiscoveredLocation
  /// apply to these bounds.
  /// </summary>
  public Option<WorldMapLocation> TrySpawnRandomInRange(
    Proto.ID entityProtoId,
    int minDistance,
    int maxDistance,
    string? locationName = null
  ) {
    return TrySpawnDiscoveredLocation(entityProtoId, minDistance, maxDistance, locationName);
  }

  #endregion

  #region Private Helper Methods

  /// <summary>
  /// Dijkstra's shortest paths from home over map connections, with straight-line length as each
  /// edge weight. Locations never reached stay at int.MaxValue.
  /// </summary>
  private static Dict<WorldMapLocId, int> calculateDistancesFromHome(WorldMap map) {
    var distances = new Dict<WorldMapLocId, int>();
    var homeLocId = map.HomeLocation.Id;
    
    foreach (var location in map.Locations) {
      distances[location.Id] = int.MaxValue;
    }
    distances[homeLocId] = 0;
    
    // The sorted set acts as a priority queue: tuples order by distance first, so Min is always
    // the closest unsettled location.
    var queue = new SortedSet<(int dist, WorldMapLocId id)> {
      (0, homeLocId)
    };
    
    while (queue.Any()) {
      var (currentDist, currentId) = queue.Min;
      queue.Remove(queue.Min);
      
      // Ids with no entry in LocationsDict are skipped, and their neighbors are not expanded.
      if (!map.LocationsDict.TryGetValue(currentId, out var currentLoc)) continue;
      
      foreach (var neighbor in map.NeighborsOf(currentLoc)) {
        int edgeWeight = computeDistance(currentLoc, neighbor);
        int newDist = currentDist + edgeWeight;
        
        if (newDist < distances[neighbor.Id]) {
          // Removes the stale queue entry before lowering the distance. On a first visit the pair
          // with int.MaxValue was never queued, so Remove changes nothing.
          queue.Remove((distances[neighbor.Id], neighbor.Id));
          distances[neighbor.Id] = newDist;
          queue.Add((newDist, neighbor.Id));
        }
      }
    }
    
    return distances;
  }

  private static int computeDistance(WorldMapLocation loc1, WorldMapLocation loc2) {
    // Euclidean distance between positions, rounded to an int. A 3-by-4 offset gives 5.
    return (loc1.Position - loc2.Position).Length.ToIntRounded();
  }

  /// <summary>
  /// Each threshold is truncated toward zero. For example, 900 × 0.2 = 180.
  /// </summary>
  private static int[] getTierDistances(double maxDistance) {
    return new[] {
      (int)(maxDistance * 0.2),  // Tier 0
      (int)(maxDistance * 0.4),  // Tier 1
      (int)(maxDistance * 0.6),  // Tier 2
      (int)(maxDistance * 0.8),  // Tier 3
      (int)maxDistance           // Tier 4
    };
  }

  private static Option<WorldMapLocation> tryFindEmptyLocation(
    WorldMap map,
    Dict<WorldMapLocId, int> distances,
    int minDistance,
    int maxDistance
  ) {
    var candidates = new Lyst<WorldMapLocation>();
    
    // Candidates must have no entity, entity proto or loot, must not be home, and must have a path
    // distance within the inclusive range.
    foreach (var location in map.Locations) {
      // Skip locations with entities
      if (location.Entity.HasValue || location.EntityProto.HasValue || location.Loot.HasValue) {
        continue;
      }
      
      // Skip home location
      if (location.Id == map.HomeLocation.Id) {
        continue;
      }
      
      // Check distance constraints
      if (!distances.TryGetValue(location.Id, out int dist)) {
        continue;
      }
      
      if (dist >= minDistance && dist <= maxDistance) {
        candidates.Add(location);
      }
    }
    
    if (candidates.IsEmpty) {
      return Option<WorldMapLocation>.None;
    }
    
    var random = new Random();
    // Picks uniformly among the candidates, so repeated calls can land anywhere in range.
    return candidates[random.Next(candidates.Count)];
  }

  private static Option<WorldMapLocation> tryCreateNewLocation(
    WorldMap map,
    Dict<WorldMapLocId, int> distances,
    int minDistance,
    int maxDistance,
    string locationName
  ) {
    var existingCandidates = new Lyst<WorldMapLocation>();
    
    foreach (var location in map.Locations) {
      // Unlike empty-location search, these source candidates may be occupied and may include
      // home. Only their path distance has to lie in range.
      if (!distances.TryGetValue(location.Id, out int dist)) continue;
      
      if (dist >= minDistance && dist <= maxDistance) {
        existingCandidates.Add(location);
      }
    }
    
    if (existingCandidates.IsEmpty) {
      Log.Warning("[WorldMapStateManager] No suitable locations to connect new location to!");
      return Option<WorldMapLocation>.None;
    }
    
    var random = new Random();
    const int maxAttempts = MIN_LOCATION_DISTANCE;
    
    for (int attempt = 0; attempt < maxAttempts; attempt++) {
      var sourceLocation = existingCandidates[random.Next(existingCandidates.Count)];
      
      double angle = random.NextDouble() * Math.PI * 2;
      // The upper bound is exclusive, so the offset is 100–299 units in a random direction.
      int offsetDist = random.Next(100, 300);
      
      // The cos and sin offsets are truncated toward zero, so the final spacing from the source
      // can be slightly below offsetDist.
      int newX = sourceLocation.Position.X + (int)(Math.Cos(angle) * offsetDist);
      int newY = sourceLocation.Position.Y + (int)(Math.Sin(angle) * offsetDist);
      var newPosition = new Vector2i(newX, newY);
      
      bool positionTaken = false;
      foreach (var loc in map.Locations) {
        // A throwaway location is built only to reuse computeDistance. The spot is rejected if it
        // lies within 50 units of any existing location, home included.
        int dist = computeDistance(new WorldMapLocation("temp", newPosition), loc);
        if (dist < MIN_LOCATION_DISTANCE) {
          positionTaken = true;
          break;
        }
      }
      
      if (positionTaken) continue;
      
      var newLocation = new WorldMapLocation(
        locationName + " (Satellite)",
        newPosition
      );
      
      // The new location is connected only to its source. Its path distance from home is therefore
      // the source's distance plus about the offset, not bound by the requested range.
      map.AddLocation(newLocation, false);
      map.AddConnection(sourceLocation, newLocation);
      
      Log.Info($"[WorldMapStateManager] Created new location at {newPosition}, connected to {sourceLocation.Id}");
      return newLocation;
    }
    
    Log.Warning("[WorldMapStateManager] Failed to create new location after max attempts!");
    return Option<WorldMapLocation>.None;
  }

  private static void addEntityToLocation(
    WorldMapLocation location,
    WorldMapEntityProto entityProto
  ) {
    // Sets the location's EntityProto through UniversalSetPrivateProperty. A location with
    // EntityProto set is then skipped by tryFindEmptyLocation, so it won't be handed out again.
    location.UniversalSetPrivateProperty("EntityProto", Option.Some(entityProto));
    Log.Info($"[WorldMapStateManager] Added entity '{entityProto.Id}' to location {location.Id}");
  }

  #endregion

  #region Serialization

  public static void Serialize(WorldMapStateManager value, global::Mafi.Serialization.BlobWriter writer) {
    // Field data is written later through the queued delegate, and only when
    // TryStartClassSerialization reports that this instance still needs writing.
    if (writer.TryStartClassSerialization<WorldMapStateManager>(value)) {
      writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
    }
  }

  /// <summary>
  /// Field order here must match the read order in DeserializeData exactly: map manager, distance
  /// count and pairs, max distance, tier count and values, valid flag.
  /// </summary>
  private void SerializeData(global::Mafi.Serialization.BlobWriter writer) {
    writer.WriteGeneric(m_worldMapManager);
    
    writer.WriteInt(m_cachedDistances.Count);
    foreach (var kvp in m_cachedDistances) {
      WorldMapLocId.Serialize(kvp.Key, writer);
      writer.WriteInt(kvp.Value);
    }
    writer.WriteInt(m_cachedMaxDistance);
    if (m_cachedTierLevels != null) {
      writer.WriteInt(m_cachedTierLevels.Length);
      for (int i = 0; i < m_cachedTierLevels.Length; i++) {
        writer.WriteInt(m_cachedTierLevels[i]);
      }
    } else {
      // A null tier array is written as count 0, and the reader then leaves m_cachedTierLevels
      // unassigned.
      writer.WriteInt(0);
    }
    writer.WriteBool(m_isCacheValid);
  }

  public static WorldMapStateManager Deserialize(global::Mafi.Serialization.BlobReader reader) {
    WorldMapStateManager value;
    if (reader.TryStartClassDeserialization<WorldMapStateManager>(out value)) {
      reader.EnqueueDataDeserialization(value, s_deserializeDataDelayedAction);
    }
    return value;
  }

  private void DeserializeData(global::Mafi.Serialization.BlobReader reader) {
    // Reads fields in the order SerializeData wrote them. A mismatch in order would shift every
    // later read.
    reader.SetField(this, "m_worldMapManager", reader.ReadGenericAs<WorldMapManager>());
    int cachedDistancesCount = reader.ReadInt();
    if (m_cachedDistances == null) {
      reader.SetField(this, "m_cachedDistances", new Dict<WorldMapLocId, int>());
    } else {
      m_cachedDistances.Clear();
    }
    for (int i = 0; i < cachedDistancesCount; i++) {
      var key = WorldMapLocId.Deserialize(reader);
      int value = reader.ReadInt();
      m_cachedDistances[key] = value;
    }
    m_cachedMaxDistance = reader.ReadInt();
    int cachedTierLevelsCount = reader.ReadInt();
    if (cachedTierLevelsCount > 0) {
      var tierLevels = new int[cachedTierLevelsCount];
      for (int i = 0; i < cachedTierLevelsCount; i++) {
        tierLevels[i] = reader.ReadInt();
      }
      reader.SetField(this, "m_cachedTierLevels", tierLevels);
    }
    // This restored flag is overridden by initAfterLoad, registered just below, which marks the
    // cache invalid.
    m_isCacheValid = reader.ReadBool();
    reader.RegisterInitAfterLoad(this, "initAfterLoad", InitPriority.Low);
    // The console and protos database are not stored in the save. They are registered here to be
    // resolved and filled in after loading.
    reader.RegisterResolvedMember(this, "m_console", typeof(IGameConsole), true);
    reader.RegisterResolvedMember(this, "m_protosDb", typeof(ProtosDb), true);
    Log.Info($"[WorldMapStateManager] Deserialized - Cache valid: {m_isCacheValid}, Cached locations: {m_cachedDistances.Count}");
  }

  private static readonly System.Action<object, BlobWriter> s_serializeDataDelayedAction =
    (obj, writer) => ((WorldMapStateManager)obj).SerializeData(writer);

  private static readonly System.Action<object, BlobReader> s_deserializeDataDelayedAction =
    (obj, reader) => ((WorldMapStateManager)obj).DeserializeData(reader);

  #endregion
}
