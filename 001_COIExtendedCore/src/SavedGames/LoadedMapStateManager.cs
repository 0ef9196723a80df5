using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.GameLoop;
using Mafi.Core.Map;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Terrain;
using Mafi.Core.Terrain.Generation;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Mafi.Serialization;

namespace COIExtended.Core.SavedGames {
    [GlobalDependency(RegistrationMode.AsSelf)]
    public class LoadedMapStateManager {
        private readonly ProtosDb m_protosDb;
        private readonly WorldMapManager m_worldMapManager;
        private readonly VirtualResourceManager m_virtualResourceManager;

        // Minimum distance between locations
        private const int MIN_LOCATION_DISTANCE = 50;

        // Custom mine IDs to check for
        private static readonly Set<EntityProto.ID> CustomMines = new Set<EntityProto.ID> {
            Ids.World.Mines.CopperMine,
            Ids.World.Mines.IronMine,
            Ids.World.Mines.TitaniumMine,
            Ids.World.Mines.GoldMine
        };

        public LoadedMapStateManager(ProtosDb protosDb, WorldMapManager worldMapManager, VirtualResourceManager virtualResourceManager) {
            m_protosDb = protosDb;
            m_worldMapManager = worldMapManager;
            m_virtualResourceManager = virtualResourceManager;
        }

        /// <summary>
        /// Checks if custom mines exist on the loaded map.
        /// If they don't exist, adds them dynamically to the map.
        /// </summary>
        public void EnsureCustomMinesExist() {
            Log.Info("[LoadedMapStateManager] Checking for custom mines on loaded map...");

            var map = m_worldMapManager.Map;

            // Check if any custom mine exists on the map
            bool customMineFound = DoesCustomMineExist(map);

            // If even one of the four custom mines is on the map, nothing is added, so a partially
            // added set is not completed on later loads.
            if (customMineFound) {
                Log.Info("[LoadedMapStateManager] Custom mines already exist on map, skipping addition.");
                return;
            }

            Log.Info("[LoadedMapStateManager] No custom mines found, adding them to the map...");

            // Get custom mine prototypes
            Option<WorldMapMineProto> copperMineOpt = m_protosDb.Get<WorldMapMineProto>(Ids.World.Mines.CopperMine);
            Option<WorldMapMineProto> ironMineOpt = m_protosDb.Get<WorldMapMineProto>(Ids.World.Mines.IronMine);
            Option<WorldMapMineProto> titaniumMineOpt = m_protosDb.Get<WorldMapMineProto>(Ids.World.Mines.TitaniumMine);
            Option<WorldMapMineProto> goldMineOpt = m_protosDb.Get<WorldMapMineProto>(Ids.World.Mines.GoldMine);

            // All four prototypes must resolve before any mine is placed, so the map either
            // receives all attempts or none.
            if (!copperMineOpt.HasValue || !ironMineOpt.HasValue || !titaniumMineOpt.HasValue || !goldMineOpt.HasValue) {
                Log.Warning("[LoadedMapStateManager] Could not find all custom mine prototypes!");
                return;
            }

            WorldMapMineProto copperMine = copperMineOpt.Value;
            WorldMapMineProto ironMine = ironMineOpt.Value;
            WorldMapMineProto titaniumMine = titaniumMineOpt.Value;
            WorldMapMineProto goldMine = goldMineOpt.Value;

            // Calculate distances from home on the loaded map
            Dict<WorldMapLocId, int> distances = CalculateDistancesFromHome(map);
            // An empty map, or one where nothing is reachable, gives zero here; a map whose only
            // reachable location is home also gives zero, and the method stops.
            int maxDistance = distances.Values.Where(d => d != int.MaxValue).DefaultIfEmpty(0).Max();

            if (maxDistance == 0) {
                Log.Warning("[LoadedMapStateManager] Could not calculate distances, map may be invalid!");
                return;
            }

            // Tiers are cut from 90% of the farthest reachable distance. For example, a max of
            // 1000 gives 900 and tier bounds 180, 360, 540, 720, 900.
            int[] tierDistances = GetTierDistances(maxDistance * 0.9);

            int addedCount = 0;

            // Try to add each custom mine at an appropriate tier
            if (TryAddMineToMap(map, copperMine, distances, tierDistances[0], tierDistances[1])) {
                Log.Info("[LoadedMapStateManager] Added Copper Mine to map");
                addedCount++;
            }

            if (TryAddMineToMap(map, ironMine, distances, tierDistances[0], tierDistances[1])) {
                Log.Info("[LoadedMapStateManager] Added Iron Mine to map");
                addedCount++;
            }

            if (TryAddMineToMap(map, goldMine, distances, tierDistances[1], tierDistances[2])) {
                Log.Info("[LoadedMapStateManager] Added Gold Mine to map");
                addedCount++;
            }

            if (TryAddMineToMap(map, titaniumMine, distances, tierDistances[2], tierDistances[3])) {
                Log.Info("[LoadedMapStateManager] Added Titanium Mine to map");
                addedCount++;
            }

            Log.Info($"[LoadedMapStateManager] Successfully added {addedCount} custom mine(s) to the map.");
        }

        /// <summary>
        /// Checks if Virtual Fuel Gas resources exist on the loaded map.
        /// If they don't exist, adds them dynamically at oil deposit locations.
        /// </summary>
        public void EnsureNaturalGasResourcesExist() {
            Log.Info("[LoadedMapStateManager] Checking for Virtual Fuel Gas resources...");

            Option<VirtualResourceProductProto> fuelGasOpt = m_protosDb.Get<VirtualResourceProductProto>(Ids.Products.VirtualFuelGas);

            if (!fuelGasOpt.HasValue) {
                Log.Warning("[LoadedMapStateManager] VirtualFuelGas proto not found!");
                return;
            }

            VirtualResourceProductProto fuelGas = fuelGasOpt.Value;
            ImmutableArray<IVirtualTerrainResource> existingFuelGasResources = m_virtualResourceManager.GetAllResourcesFor(fuelGas);

            if (!existingFuelGasResources.IsEmpty) {
                Log.Info($"[LoadedMapStateManager] Found {existingFuelGasResources.Length} existing Virtual Fuel Gas resource(s), skipping addition.");
                return;
            }

            Log.Info("[LoadedMapStateManager] No Virtual Fuel Gas resources found, adding them based on oil deposits...");

            // Get the oil resource proto to find locations
            Option<VirtualResourceProductProto> crudeOilOpt = m_protosDb.Get<VirtualResourceProductProto>(Mafi.Core.IdsCore.Products.VirtualCrudeOil);

            if (!crudeOilOpt.HasValue) {
                Log.Warning("[LoadedMapStateManager] VirtualCrudeOil proto not found!");
                return;
            }

            ImmutableArray<IVirtualTerrainResource> oilResources = m_virtualResourceManager.GetAllResourcesFor(crudeOilOpt.Value);

            if (oilResources.IsEmpty) {
                Log.Warning("[LoadedMapStateManager] No crude oil resources found on map to base fuel gas locations on!");
                return;
            }

            Log.Info($"[LoadedMapStateManager] Found {oilResources.Length} oil resource(s), creating fuel gas resources...");

            // Get access to the private fields in VirtualResourceManager
            FieldInfo? virtualResourcesField = typeof(VirtualResourceManager).GetField("m_virtualResources", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo? virtualResourcesMapField = typeof(VirtualResourceManager).GetField("m_virtualResourcesMap", BindingFlags.NonPublic | BindingFlags.Instance);

            if (virtualResourcesField == null || virtualResourcesMapField == null) {
                Log.Error("[LoadedMapStateManager] Could not access VirtualResourceManager fields via reflection!");
                return;
            }

            // Both values are read before any write so the combined list below starts from the
            // manager's current state.
            ImmutableArray<IVirtualTerrainResource> currentVirtualResources = (ImmutableArray<IVirtualTerrainResource>)virtualResourcesField.GetValue(m_virtualResourceManager)!;
            Dict<VirtualResourceProductProto, ImmutableArray<IVirtualTerrainResource>> currentVirtualResourcesMap = 
                (Dict<VirtualResourceProductProto, ImmutableArray<IVirtualTerrainResource>>)virtualResourcesMapField.GetValue(m_virtualResourceManager)!;

            Lyst<IVirtualTerrainResource> newFuelGasResources = new Lyst<IVirtualTerrainResource>();

            // Create fuel gas resources at each oil location
            foreach (IVirtualTerrainResource oil in oilResources) {
                // Only SimpleVirtualResource exposes capacity, position and radius to copy; other
                // oil resource kinds get no gas, and if every one is skipped the check below
                // returns without touching the manager.
                if (!(oil is SimpleVirtualResource simpleOil)) {
                    continue;
                }

                // Create a new fuel gas resource at the same location and with the same capacity
                SimpleVirtualResource fuelGasResource = new SimpleVirtualResource(fuelGas, simpleOil.ConfiguredCapacity, simpleOil.Position, simpleOil.MaxRadius);
                newFuelGasResources.Add(fuelGasResource);
                Log.Info($"[LoadedMapStateManager] Created fuel gas resource at position {simpleOil.Position}");
            }

            if (newFuelGasResources.IsEmpty) {
                Log.Warning("[LoadedMapStateManager] Failed to create any fuel gas resources!");
                return;
            }

            // Combine existing virtual resources with new ones
            Lyst<IVirtualTerrainResource> updatedVirtualResources = new Lyst<IVirtualTerrainResource>();
            updatedVirtualResources.AddRange(currentVirtualResources);
            updatedVirtualResources.AddRange(newFuelGasResources);

            // The manager holds its resource list as an ImmutableArray, so the field is replaced
            // with a fresh array rather than mutated; the map below must be updated too or lookups
            // by product would miss the new entries.
            virtualResourcesField.SetValue(m_virtualResourceManager, updatedVirtualResources.ToImmutableArray());

            // Update the dictionary that maps products to resources
            currentVirtualResourcesMap[fuelGas] = newFuelGasResources.ToImmutableArray();
            virtualResourcesMapField.SetValue(m_virtualResourceManager, currentVirtualResourcesMap);

            Log.Info($"[LoadedMapStateManager] Successfully added {newFuelGasResources.Count} Virtual Fuel Gas resource(s).");
        }

        private static bool DoesCustomMineExist(WorldMap map) {
            // Locations without a mine proto map to the default id, which is assumed absent from
            // CustomMines, so they never count as a match.
            return map.Locations.Any(loc => {
                EntityProto.ID id = loc.EntityProto.HasValue && loc.EntityProto.Value is WorldMapMineProto mineEntityProto
                    ? mineEntityProto.Id
                    : default(EntityProto.ID);
                return CustomMines.Contains(id);
            });
        }

        /// <summary>
        /// Calculate Dijkstra-style distances from home location
        /// </summary>
        private static Dict<WorldMapLocId, int> CalculateDistancesFromHome(WorldMap map) {
            Dict<WorldMapLocId, int> distances = new Dict<WorldMapLocId, int>();
            WorldMapLocId homeId = map.HomeLocation.Id;

            // Initialize all distances to infinity
            foreach (var location in map.Locations) {
                // Locations unreachable from home keep int.MaxValue, which is never inside a tier
                // range, so they are never picked as candidates.
                distances[location.Id] = int.MaxValue;
            }

            // Dijkstra's algorithm - using SortedSet for better ordering
            distances[homeId] = 0;
            // Entries are (distance, id) tuples, so the set orders by distance first and Min is
            // always the closest unsettled location; the id keeps entries with equal distances
            // distinct.
            var queue = new SortedSet<(int Distance, WorldMapLocId Id)> { (0, homeId) };

            while (queue.Any()) {
                var (dist, currentLocId) = queue.Min;
                queue.Remove(queue.Min); // Remove minimum element

                // Ids from the queue may be missing from LocationsDict; such entries are skipped
                // instead of failing.
                if (!map.LocationsDict.TryGetValue(currentLocId, out WorldMapLocation currentLoc)) {
                    continue;
                }

                // Check all neighbors
                foreach (var neighbor in map.NeighborsOf(currentLoc)) {
                    int edgeDistance = ComputeDistance(currentLoc, neighbor);
                    int newDistance = dist + edgeDistance;

                    if (newDistance < distances[neighbor.Id]) {
                        // Remove old entry if it exists
                        queue.Remove((distances[neighbor.Id], neighbor.Id));

                        distances[neighbor.Id] = newDistance;
                        queue.Add((newDistance, neighbor.Id));
                    }
                }
            }

            return distances;
        }

        private static int ComputeDistance(WorldMapLocation loc1, WorldMapLocation loc2) {
            // Straight-line length between positions, rounded to an int; it serves as the edge
            // weight in the distance search and for the spacing check.
            return (loc1.Position - loc2.Position).Length.ToIntRounded();
        }

        /// <summary>
        /// Get tier distances for distributing custom mines
        /// </summary>
        private static int[] GetTierDistances(double maxDistance) {
            return new int[] {
                (int)(maxDistance * 0.2),  // First custom mine tier
                (int)(maxDistance * 0.4),  // Second custom mine tier
                (int)(maxDistance * 0.6),  // Third custom mine tier
                (int)(maxDistance * 0.8),  // Fourth custom mine tier
                (int)maxDistance           // Maximum distance
            };
        }

        private static bool TryAddMineToMap(WorldMap map, WorldMapEntityProto mineProto, Dict<WorldMapLocId, int> distances,
            int minDistance, int maxDistance) {

            // Create a new location for the mine
            Option<WorldMapLocation> newLocation = TryCreateNewLocation(map, distances, minDistance, maxDistance, mineProto.Strings.Name.TranslatedString);

            if (newLocation.HasValue) {
                // Placement always goes to a newly created location; the mine is attached to it by
                // calling the private setter through reflection, and this always reports success
                // once a location exists.
                return AddMineToLocation(newLocation.Value, mineProto);
            }

            Log.Warning($"[LoadedMapStateManager] Failed to add mine '{mineProto.Id}' - could not find or create suitable location!");
            return false;
        }

        private static Option<WorldMapLocation> TryFindEmptyLocation(WorldMap map, Dict<WorldMapLocId, int> distances,
            int minDistance, int maxDistance) {

            var emptyLocations = new Lyst<WorldMapLocation>();

            foreach (WorldMapLocation location in map.Locations) {
                // Skip locations that already have content
                if (location.Entity.HasValue || location.EntityProto.HasValue || location.Loot.HasValue) continue;

                // Skip home location
                if (location.Id == map.HomeLocation.Id) continue;

                // Check if location is within distance range
                if (!distances.TryGetValue(location.Id, out int distance)) continue;

                // Both bounds are inclusive, so a location exactly on a tier boundary falls into
                // both adjacent bands.
                if (distance >= minDistance && distance <= maxDistance) {
                    emptyLocations.Add(location);
                }
            }

            if (emptyLocations.IsEmpty) {
                return Option<WorldMapLocation>.None;
            }

            // Select random empty location
            Random random = new Random();
            return emptyLocations[random.Next(emptyLocations.Count)];
        }

        private static Option<WorldMapLocation> TryCreateNewLocation(WorldMap map, Dict<WorldMapLocId, int> distances,
            int minDistance, int maxDistance, string locationName) {

            var candidateLocations = new Lyst<WorldMapLocation>();

            // Find locations in the appropriate distance range
            foreach (WorldMapLocation location in map.Locations) {
                if (!distances.TryGetValue(location.Id, out int distance)) continue;

                if (distance >= minDistance && distance <= maxDistance) {
                    candidateLocations.Add(location);
                }
            }

            if (candidateLocations.IsEmpty) {
                Log.Warning("[LoadedMapStateManager] No suitable locations to connect new location to!");
                return Option<WorldMapLocation>.None;
            }

            // Select a random candidate location to connect to
            Random random = new Random();
            int attempts = 0;
            // The retry limit reuses the spacing constant, giving 50 placement attempts.
            const int maxAttempts = MIN_LOCATION_DISTANCE;

            while (attempts < maxAttempts) {
                // The source can be any location in the distance band, including occupied ones or
                // home, since it is only used as an anchor for the connection.
                WorldMapLocation sourceLocation = candidateLocations[random.Next(candidateLocations.Count)];

                // Generate a position for the new location
                // Position it at a reasonable distance from the source
                double angle = random.NextDouble() * Math.PI * 2;
                // The new location is placed 100 to 299 units from the chosen source at a random
                // angle; Random.Next excludes the upper bound.
                int distanceFromSource = random.Next(MIN_LOCATION_DISTANCE * 2, MIN_LOCATION_DISTANCE * 6);

                int newX = sourceLocation.Position.X + (int)(Math.Cos(angle) * distanceFromSource);
                int newY = sourceLocation.Position.Y + (int)(Math.Sin(angle) * distanceFromSource);
                Vector2i newPosition = new Vector2i(newX, newY);

                // Check if position is far enough from existing locations
                bool tooClose = false;
                foreach (WorldMapLocation existingLocation in map.Locations) {
                    // A throwaway location is built only to reuse ComputeDistance; any existing
                    // location closer than 50 units rejects the position.
                    int dist = ComputeDistance(new WorldMapLocation("temp", newPosition), existingLocation);
                    if (dist < MIN_LOCATION_DISTANCE) {
                        tooClose = true;
                        break;
                    }
                }

                if (tooClose) {
                    attempts++;
                    continue;
                }

                // Create the new location
                WorldMapLocation newLocation = new WorldMapLocation(locationName + " (Added)", newPosition);

                // Add to map and create connection
                map.AddLocation(newLocation, addLocationToNavMesh: false);
                map.AddConnection(sourceLocation, newLocation);

                Log.Info($"[LoadedMapStateManager] Created new location at {newPosition}, connected to {sourceLocation.Id}");
                return newLocation;
            }

            Log.Warning("[LoadedMapStateManager] Failed to create new location after max attempts!");
            return Option<WorldMapLocation>.None;
        }

        private static bool AddMineToLocation(WorldMapLocation location, WorldMapEntityProto mineProto) {
            // Use reflection to set the entity proto
            location.Call("SetEntityProto", new object[] { mineProto });

            Log.Info($"[LoadedMapStateManager] Added mine '{mineProto.Id}' to location {location.Id}");
            return true;
        }

        /// <summary>
        /// Cleans up WorldMapMineEntityProtos that reference custom mines for locations that don't actually have the entity.
        /// This prevents double-spawning if someone loads a map without the mod.
        /// </summary>
        public void CleanupOrphanedMineProtos() {
            var map = m_worldMapManager.Map;
            int cleanedCount = 0;

            foreach (WorldMapLocation location in map.Locations) {
                // Only clean up locations explored with a mine
                // Unexplored locations keep their mine data so players can explore and find mines
                if (location.State != WorldMapLocationState.ExploredWithMine) {
                    continue;
                }

                // Check if this location has an entity proto but no actual entity
                if (!location.EntityProto.HasValue) {
                    continue;
                }

                // A location that already holds a spawned entity is left alone; only
                // proto-without-entity pairs are treated as orphaned.
                if (location.Entity.HasValue) {
                    continue; // Location has an actual entity, don't touch it
                }

                // Check if this is a custom mine proto
                WorldMapMineProto? mineProto = location.EntityProto.Value as WorldMapMineProto;
                if (mineProto is null) {
                    continue;
                }

                // Vanilla mine protos are never cleared here, even when orphaned; only the four
                // custom mine ids are affected.
                if (!CustomMines.Contains(mineProto.Id)) {
                    continue;
                }

                // This location has proto metadata but no entity - it's an orphaned proto
                // Clear the EntityProto so the region doesn't try to spawn the entity later
                location.UniversalSetPrivateProperty("EntityProto", Option<WorldMapEntityProto>.None);

                Log.Info($"[WorldMapStateManager] CLEANED orphaned mine proto: {mineProto.Id} at {location.Position} (ID: {location.Id})");
                cleanedCount++;
            }

            if (cleanedCount > 0) {
                Log.Warning($"[WorldMapStateManager] Cleaned up {cleanedCount} orphaned custom mine proto(s). Prevented double-spawning.");
            }
            else {
                Log.Info($"[WorldMapStateManager] No orphaned mine protos found. All clean.");
            }
        }
    }
}
