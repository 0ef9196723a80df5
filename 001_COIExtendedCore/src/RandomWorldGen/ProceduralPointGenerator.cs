/*
 * Builds a random graph of map locations on an integer plane from a seed string. Home sits near
 * the centre under ID 0, with up to one seed node per angular sector around it. Backbone chains
 * grow outward from each seed, extra branch nodes are hung off random non-home nodes, sectors are
 * relabelled, and neighbouring sectors are optionally linked. BeginMapGeneration runs these stages
 * in that fixed order, each taking and returning the node list. Four views must stay in step by
 * hand: that list, m_PointsById, the bucket grid m_Grid and the pair list m_Connections. Because a
 * node change yields a replacement value, every change is written back to each view. The
 * constructor must run first, since it fixes the random source, the sector slices and Home; the
 * map may be enlarged, up to 12500 per side, when a static location, seed or spacing move falls
 * outside the usable shape.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using COIExtended.Core;
using Mafi;
using Mafi.Collections;

namespace COIExtended.Core.RandomWorldGen
{
    /// <summary>
    /// An instance holds one map's state: the constructor leaves Home alone in m_PointsById, and
    /// BeginMapGeneration then builds on that state through the shared grid, table and pair list.
    /// </summary>
    public class ProceduralPointGenerator
    {
        /// <summary>
        /// Caps the passes of the seed-spacing loop at the end of GenerateSeedNodes; reaching it
        /// logs a warning that some seeds may still be closer than the required spacing.
        /// </summary>
        private const int MAX_ADJUSTMENT_ATTEMPTS = 25;

        // Hard constraints (overrides for UI minimums)
        private const int HARD_MIN_POINT_DISTANCE = 50; // Hard minimum distance = 50
        /// <summary>
        /// Together with HARD_MIN_POINT_DISTANCE this clamps PickRandomDistance to [50, 1000]; the
        /// 50 floor also applies to seed spacing, through IsPositionValid's seed mode and the pair
        /// search in GenerateSeedNodes.
        /// </summary>
        private const int HARD_MAX_POINT_DISTANCE = 1000; // Hard maximum distance = 1000
        private const int MAX_PLACEMENT_ATTEMPTS = 50;
        /// <summary>
        /// Step for radius searches: multiplying shrinks a distance by 2%, so a backbone step of
        /// 260 becomes 254 after int truncation, and dividing grows it by about 2.04% in the
        /// outward seed search.
        /// </summary>
        private const float DISTANCE_ADJUSTMENT_FACTOR = 0.98f;
        /// <summary>
        /// A backbone step that lands too close to another node may shrink down to 75% of
        /// MinPointDistance before the attempt is given up, e.g. down to 150 for a minimum of 200.
        /// </summary>
        private const float MIN_DISTANCE_FLEXIBILITY_FACTOR = 0.75f;
        /// <summary>
        /// Each failed seed attempt narrows the sector's inset range by this much on both sides, so
        /// a 90° range loses 30° per failure until it collapses and is reset.
        /// </summary>
        private const float ANGLE_ADJUSTMENT_STEP = 15f;
        /// <summary>
        /// Used only in PickRandomAngle, where a window narrower than this is widened upward from
        /// its minimum.
        /// </summary>
        private const int HARD_MIN_ANGLE_RANGE = 25; // Hard minimum angular distance = 25° to ensure visual breathing space
        private const float MAX_ANGLE_RANGE = 60f; // Maximum 60 degree divergence from main straightish line from center post
        /// <summary>
        /// GenerateBackbone allows previousDirection ± 165°. For a bearing of 90 this gives 285 to
        /// 255 through 0, which leaves out only the 29 whole degrees 256–284 around the opposite
        /// bearing.
        /// </summary>
        private const float MAX_ANGLE_CHANGE = 165f; // Maximum 165 degree angular change between consecutive nodes

        /// <summary>
        /// ExpandMap clamps each side to this value, and GenerateSeedNodes stops expanding once
        /// both sides have reached it.
        /// </summary>
        private const int MAX_MAP_SIZE = 12500; // Maximum map size

        // Backbone-specific minimum angular deviation
        private const int BACKBONE_MIN_DEVIATION = 15;

        // Effective minimum deviation helpers
        private const int EFFECTIVE_MIN_DEVIATION_LOWER_BOUND = 15;
        /// <summary>
        /// GenerateBackbone adds half of MaxBranchAngleDeviation to BACKBONE_MIN_DEVIATION and
        /// clamps the sum to these bounds: a deviation of 40 gives 35, while the cap of 65 gives
        /// 47, which is clamped to 45.
        /// </summary>
        private const int EFFECTIVE_MIN_DEVIATION_UPPER_BOUND = 45;

        // Branch-specific bound (user-configurable max for branches)
        private const int MAX_BRANCH_ANGLE_DEVIATION_CAP = 65;

        /// <summary>
        /// Held by reference and changed in place: the constructor clamps the branch deviation and
        /// the sector count, and ExpandMap grows the map size, so the caller's config object shows
        /// these changes afterwards.
        /// </summary>
        private readonly MapGeneratorConfig m_Config;

        /// <summary>
        /// Shared by all instances and used only by GetRandomSeed, so drawing a seed string never
        /// advances the per-map source m_Random.
        /// </summary>
        private static readonly System.Random SeedGenerator = new System.Random(); // Static to ensure non-repeating

        /// <summary>
        /// Seeded from the hashed seed string in the constructor. Every other random draw in the
        /// class comes from here, so the same seed string and config replay the same sequence of
        /// draws.
        /// </summary>
        private readonly System.Random m_Random;
        /// <summary>
        /// Spatial buckets whose side is MinPointDistance; a point (x, y) lives in cell
        /// (FloorDiv(x, Min), FloorDiv(y, Min)). When a node changes, writers remove the old value
        /// by ID and add the replacement. InitializeGrid empties every bucket.
        /// </summary>
        private PointNodeCell[,] m_Grid;
        /// <summary>
        /// Current node value for each ID, with Home expected under ID 0. IsPositionValid scans all
        /// of it rather than the grid, so it must hold every placed node.
        /// </summary>
        public readonly Dictionary<int, PointNode> m_PointsById;
        /// <summary>
        /// Undirected links stored once as (smaller ID + 1, larger ID + 1): a link between nodes 0
        /// and 3 is kept as (1, 4). Readers subtract one before looking nodes up.
        /// </summary>
        public readonly List<(int, int)> m_Connections;
        /// <summary>
        /// Angular slices around Home, built in the constructor; when maxAngle is less than
        /// minAngle the slice wraps through 0°.
        /// </summary>
        private readonly List<(int sectorId, float minAngle, float maxAngle)> m_Sectors;
        /// <summary>
        /// Besides widening the gap allowed for links between sectors, the same value 200 bounds
        /// both the consecutive failed rounds and the tries per anchor in PlaceDotsRandomly.
        /// </summary>
        private const int EXTRA_CONNECTION_DISTANCE = 200; // Extra distance for connecting extra branches

        /// <summary>
        /// Sets up one generation run, and the order of its steps matters: the random source must
        /// exist before the sector start angle is drawn, and the grid and node table must exist
        /// before SetupStaticLocations places Home.
        /// </summary>
        public ProceduralPointGenerator(MapGeneratorConfig config)
        {
            m_Config = config ?? throw new ArgumentNullException(nameof(config));
            // The branch deviation is clamped to [0, 65] on the shared config before any method
            // reads it.
            if (m_Config.MaxBranchAngleDeviation > MAX_BRANCH_ANGLE_DEVIATION_CAP)
            {
                m_Config.MaxBranchAngleDeviation = MAX_BRANCH_ANGLE_DEVIATION_CAP;
            }
            if (m_Config.MaxBranchAngleDeviation < 0)
            {
                m_Config.MaxBranchAngleDeviation = 0;
            }
            // Without a configured seed a fresh 12-character one is drawn. Logging it lets the
            // same map be requested again through MapSeed with the same config.
            string seed = m_Config.MapSeed ?? GetRandomSeed(12);
            Log.Info($"[COIExtended] Map Generation started with seed: {seed}");
            // The string seed is reduced to an int through a stable (FNV-1a) hash, the same in every
            // process. Only that int seeds the generator.
            m_Random = new System.Random(seed.Aggregate(unchecked((int)2166136261), (h, c) => unchecked((h ^ c) * 16777619)));
            // Sized from the config as it stands now; when ExpandMap later grows the map, the
            // callers rebuild the grid.
            InitializeGrid();
            m_PointsById = new Dictionary<int, PointNode>();
            m_Connections = new List<(int, int)>();
            m_Sectors = new List<(int, float, float)>();

            // Validate number of sectors
            int numSectors = m_Config.NumOfSectors;
            // Outside 1..10 the count is clamped in the shared config, so 0 becomes 1 and 12
            // becomes 10.
            if (numSectors < 1 || numSectors > 10)
            {
                Log.Warning($"Number of sectors {m_Config.NumOfSectors} is outside valid range [1, 10]; clamping to valid range");
                m_Config.NumOfSectors = MafiMath.Clamp(m_Config.NumOfSectors, 1, 10);
            }

            // Calculate angular range for each sector (360° / numSectors)
            float sectorAngleRange = MafiMath.FloorDiv(360.0f, (float)m_Config.NumOfSectors);

            // Generate starting angle between 0 and sectorAngleRange for randomization
            float startAngle = m_Random.Next(0, MafiMath.FloorToInt(sectorAngleRange));

            // Each slice spans 360 / NumOfSectors degrees, floored (7 sectors give 51°), rotated
            // by a start drawn as a whole degree below that span. With 4 sectors and a start of 30
            // the slices are 30–120, 120–210, 210–300 and 300–30, the last one wrapping. IDs start
            // at 1 because SectorId 0 marks Home and unclaimed nodes elsewhere.
            for (int sectorId = 1; sectorId <= m_Config.NumOfSectors; sectorId++)
            {
                float minAngle = ((sectorId - 1) * sectorAngleRange + startAngle) % 360;
                float maxAngle = ((sectorId * sectorAngleRange) + startAngle) % 360;
                // A single sector spans the whole circle: its slice ends one degree before it starts.
                if (maxAngle == minAngle) maxAngle = (minAngle + 359) % 360;
                m_Sectors.Add((sectorId, minAngle, maxAngle));
            }

            // Called before any node is created. The later stages look up Home under ID 0, so they
            // rely on the first node built after this reset carrying that ID.
            PointNode.ResetNextId();
            m_PointsById.Clear();
            // The first static location becomes Home; it is moved to the map centre if it falls
            // outside the usable shape.
            SetupStaticLocations();
        }

        /// <summary>
        /// Allocates a fresh bucket grid for the current map size and throws away the contents of
        /// every bucket. Nodes in m_PointsById survive, so callers re-add whatever must stay
        /// findable. A 4000×3000 map with MinPointDistance 200 gets 20×15 cells. A coordinate equal
        /// to the map width maps to cell 20, outside the grid, which is why writers bounds-check
        /// the cell.
        /// </summary>
        private void InitializeGrid()
        {
            float cellSize = m_Config.MinPointDistance;
            int gridWidth = MafiMath.CeilToInt(m_Config.MapGridSizeX / cellSize);
            int gridHeight = MafiMath.CeilToInt(m_Config.MapGridSizeY / cellSize);
            m_Grid = new PointNodeCell[gridWidth, gridHeight];
            for (int i = 0; i < gridWidth; i++)
            for (int j = 0; j < gridHeight; j++)
                m_Grid[i, j] = new PointNodeCell(new List<PointNode>());
        }

        /// <summary>
        /// Grows the map by MapEdgeBuffer on every side and, when Home exists, rebuilds the grid
        /// with Home as its only entry; other nodes stay in m_PointsById but leave every bucket. A
        /// 4000×4000 map with a buffer of 500 becomes 5000×5000, and a Home at the old centre
        /// (2000, 2000) moves to (2500, 2500).
        /// </summary>
        private void ExpandMap()
        {
            int oldWidth = m_Config.MapGridSizeX;
            int oldHeight = m_Config.MapGridSizeY;
            m_Config.MapGridSizeX += 2 * m_Config.MapEdgeBuffer;
            m_Config.MapGridSizeY += 2 * m_Config.MapEdgeBuffer;

            // Cap map size to stay within UI maximum (12,500x12,500)
            if (m_Config.MapGridSizeX > MAX_MAP_SIZE || m_Config.MapGridSizeY > MAX_MAP_SIZE)
            {
                m_Config.MapGridSizeX = Math.Min(m_Config.MapGridSizeX, MAX_MAP_SIZE);
                m_Config.MapGridSizeY = Math.Min(m_Config.MapGridSizeY, MAX_MAP_SIZE);
                Log.Warning($"Map size capped at ({m_Config.MapGridSizeX}, {m_Config.MapGridSizeY}) to stay within UI maximum of {MAX_MAP_SIZE}x{MAX_MAP_SIZE}");
            }

            // Re-anchor only home node at center
            if (!m_PointsById.TryGetValue(0, out PointNode homeNode))
            {
                // Without Home only the size changes; the grid keeps its old dimensions until a
                // caller rebuilds it.
                return; // Skip if no home node
            }

            var oldHomeLocation = homeNode.Location;
            var newHomeLocation = new System.Drawing.Point(m_Config.MapGridSizeX / 2, m_Config.MapGridSizeY / 2);

            // Home is recentred only if it sat exactly on the old integer centre. A Home placed
            // elsewhere keeps its coordinates, so it ends up offset within the grown map.
            if (oldHomeLocation.X == oldWidth / 2 && oldHomeLocation.Y == oldHeight / 2)
            {
                // Remove from old grid cell
                int oldCellX = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(oldHomeLocation.X, m_Config.MinPointDistance) : 0;
                int oldCellY = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(oldHomeLocation.Y, m_Config.MinPointDistance) : 0;
                if (oldCellX >= 0 && oldCellX < m_Grid.GetLength(0) && oldCellY >= 0 && oldCellY < m_Grid.GetLength(1))
                {
                    m_Grid[oldCellX, oldCellY] = m_Grid[oldCellX, oldCellY].RemovePointById(homeNode.Id);
                }

                // Update point with new location
                var updatedHomeNode = new PointNode(
                    newHomeLocation.X, newHomeLocation.Y, homeNode.SectorId,
                    homeNode.DepthLevel, homeNode.Connections, homeNode.Id);

                // The replacement keeps ID, sector, depth and links, with only the location
                // changed; it is stored under ID 0 before the grid is rebuilt.
                m_PointsById[0] = updatedHomeNode;

                // Re-initialize grid after expanding size (clears previous stale point sets)
                InitializeGrid();

                int newCellX = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(newHomeLocation.X, m_Config.MinPointDistance) : 0;
                int newCellY = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(newHomeLocation.Y, m_Config.MinPointDistance) : 0;
                if (newCellX >= 0 && newCellX < m_Grid.GetLength(0) && newCellY >= 0 && newCellY < m_Grid.GetLength(1))
                {
                    m_Grid[newCellX, newCellY] = m_Grid[newCellX, newCellY].AddPoint(updatedHomeNode);
                }
                else
                {
                    Log.Error($"Failed to relocate home node to ({newHomeLocation.X}, {newHomeLocation.Y}): Invalid cell ({newCellX}, {newCellY})");
                }
            }
            else
            {
                // Home node moved elsewhere: rebuild grid and re-place the home node
                InitializeGrid();
                int cellX = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(oldHomeLocation.X, m_Config.MinPointDistance) : 0;
                int cellY = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(oldHomeLocation.Y, m_Config.MinPointDistance) : 0;
                if (cellX >= 0 && cellX < m_Grid.GetLength(0) && cellY >= 0 && cellY < m_Grid.GetLength(1))
                {
                    m_Grid[cellX, cellY] = m_Grid[cellX, cellY].AddPoint(homeNode);
                }
                else
                {
                    Log.Error($"Failed to re-place home node at ({oldHomeLocation.X}, {oldHomeLocation.Y}): Invalid cell ({cellX}, {cellY})");
                }
            }
        }

        /// <summary>
        /// Reports whether the proposed edge from newPoint to anchorDot would cross an existing
        /// link. Only links with at least one end in the 3×3 cell blocks around the new point or
        /// around the anchor are tested, so a long link whose two ends both lie farther away is not
        /// seen.
        /// </summary>
        private bool IntersectsWithOtherCellConnections(Point newPoint, PointNode anchorDot)
        {
            int cellX = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(newPoint.X, m_Config.MinPointDistance) : 0;
            int cellY = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(newPoint.Y, m_Config.MinPointDistance) : 0;
            int anchorCellX = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(anchorDot.Location.X, m_Config.MinPointDistance) : 0;
            int anchorCellY = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(anchorDot.Location.Y, m_Config.MinPointDistance) : 0;
            // MinPointDistance divided by itself rounds to 1, so the search reaches one cell each
            // way, a 3×3 block.
            int cellRadius = m_Config.MinPointDistance != 0 ? MafiMath.RoundDiv(m_Config.MinPointDistance, m_Config.MinPointDistance) : 1;
            var nearbyNodeIds = new HashSet<int>();
            int gridWidth = m_Grid.GetLength(0);
            int gridHeight = m_Grid.GetLength(1);

            // Collect nearby node IDs from new point’s cells
            for (int dx = -cellRadius; dx <= cellRadius; dx++)
            {
                int checkCellX = cellX + dx;
                if (checkCellX < 0) continue;
                // dx only grows, so once a column is past the right edge every later one is too,
                // and the loop can stop.
                if (checkCellX >= gridWidth) break;
                for (int dy = -cellRadius; dy <= cellRadius; dy++)
                {
                    int checkCellY = cellY + dy;
                    if (checkCellY < 0) continue;
                    if (checkCellY >= gridHeight) break;
                    foreach (var n in m_Grid[checkCellX, checkCellY].Points)
                        nearbyNodeIds.Add(n.Id);
                }
            }

            // Collect nearby node IDs from anchor’s cells
            for (int dx = -cellRadius; dx <= cellRadius; dx++)
            {
                int checkCellX = anchorCellX + dx;
                if (checkCellX < 0) continue;
                if (checkCellX >= gridWidth) break;
                for (int dy = -cellRadius; dy <= cellRadius; dy++)
                {
                    int checkCellY = anchorCellY + dy;
                    if (checkCellY < 0) continue;
                    if (checkCellY >= gridHeight) break;
                    foreach (var node in m_Grid[checkCellX, checkCellY].Points)
                        nearbyNodeIds.Add(node.Id);
                }
            }

            System.Drawing.Point anchorLoc = anchorDot.Location;

            // Check only existing connections involving nearby nodes
            foreach (var conn in m_Connections)
            {
                int idPlusOneA = conn.Item1;
                int idPlusOneB = conn.Item2;
                // Convert back to 0-based
                int idA = idPlusOneA - 1;
                int idB = idPlusOneB - 1;
                // A link is tested when either of its ends is nearby; the ends' locations are then
                // read from m_PointsById.
                if (!nearbyNodeIds.Contains(idA) && !nearbyNodeIds.Contains(idB)) continue;
                if (!m_PointsById.TryGetValue(idA, out var nodeA))
                {
                    Log.Warning($"Connection ({idPlusOneA}, {idPlusOneB}) references invalid node ID {idPlusOneA}; skipping intersection check.");
                    continue; // Skip invalid connection
                }
                if (!m_PointsById.TryGetValue(idB, out var nodeB))
                {
                    Log.Warning($"Connection ({idPlusOneA}, {idPlusOneB}) references invalid node ID {idPlusOneB}; skipping intersection check.");
                    continue; // Skip invalid connection
                }
                // Skip connections involving anchorDot
                if (idA == anchorDot.Id) continue;
                if (idB == anchorDot.Id) continue;
                // Links ending at the anchor were skipped just above because DoSegmentsIntersect
                // counts a shared endpoint as a crossing, so every such link would otherwise block
                // the new edge.
                System.Drawing.Point nodeALoc = nodeA.Location;
                System.Drawing.Point nodeBLoc = nodeB.Location;
                if (DoSegmentsIntersect(newPoint, anchorLoc, nodeALoc, nodeBLoc))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// When CanSectorsConnect is set, adds at most one link per chosen pair of sectors, joining
        /// the closest node pair between them. The sector count is Home's link count rather than
        /// NumOfSectors, matching the IDs RealignSectorIds hands out. Returns the same list
        /// instance, updated in place.
        /// </summary>
        public List<PointNode> MakeSectorConnections(List<PointNode> nodes)
        {
            // Check if sector connections are enabled
            if (!m_Config.CanSectorsConnect)
                return nodes;

            if (!m_PointsById.TryGetValue(0, out PointNode homeNode))
            {
                Log.Error("Home node with ID 0 not found; cannot make sector connections.");
                return nodes;
            }
            int sectorCount = homeNode.Connections.Length;
            // With fewer than two seeds there is nothing to connect.
            if (sectorCount <= 1 )
                return nodes;

            var connectedPairs = new HashSet<(int, int)>();
            switch (sectorCount)
            {
                case 2:
                    // Sector 1 to 2 only
                    ConnectSectorPair(nodes, 1, 2, connectedPairs);
                    break;
                // With three sectors only 1–2 and 1–3 are linked; 2–3 is left alone.
                case 3:
                    // Sector 1 to 2, 1 to 3
                    ConnectSectorPair(nodes, 1, 2, connectedPairs);
                    ConnectSectorPair(nodes, 1, 3, connectedPairs);
                    break;
                default:
                    // From four sectors on, each sector is tried with both of its neighbours
                    // around the ring. For 4 this makes 1–4, 1–2, 2–3 and 3–4, and every repeat
                    // such as 2–1 finds its key in connectedPairs and returns at once.
                    for (int i = 1; i <= sectorCount; i++)
                    {
                        int prevSector = i == 1 ? sectorCount : i - 1; // last sector for first
                        int nextSector = i == sectorCount ? 1 : i + 1; // first sector for last
                        ConnectSectorPair(nodes, i, prevSector, connectedPairs);
                        ConnectSectorPair(nodes, i, nextSector, connectedPairs);
                    }
                    break;
            }

            return nodes;
        }

        /// <summary>
        /// Finds the closest pair with one node in each sector whose gap lies in [MinPointDistance,
        /// MaxPointDistance + 200], records the link in both nodes' Connections, and writes both
        /// replacements to grid, table, list and pair list. The order-free key goes into
        /// connectedPairs only on success, so a pair that found no candidates is tried again
        /// whenever it comes round.
        /// </summary>
        private void ConnectSectorPair(List<PointNode> nodes, int sector1, int sector2, HashSet<(int, int)> connectedPairs)
        {
            var sectorPairKey = (MafiMath.Min(sector1, sector2), MafiMath.Max(sector1, sector2));
            if (connectedPairs.Contains(sectorPairKey))
                return;

            PointNode node1 = PointNode.None;
            PointNode node2 = PointNode.None;
            float minDistance = float.MaxValue;

            // Find closest valid pair of nodes between the sectors
            foreach (var n1 in nodes)
            {
                // The scan compares every node of sector1 against every node of sector2 over the
                // whole list, so it is quadratic in the node count.
                if (n1.SectorId != sector1) continue;

                foreach (var n2 in nodes)
                {
                    if (n2.SectorId != sector2) continue;

                    float dx = n1.Location.X - n2.Location.X;
                    float dy = n1.Location.Y - n2.Location.Y;
                    float distanceSquared = Mafi.MafiMath.Squared(dx)+ Mafi.MafiMath.Squared(dy);
                    float minDistanceSq = Mafi.MafiMath.Squared(m_Config.MinPointDistance);
                    // Example: with Min 200 and Max 400, gaps below 200 or above 600 are skipped.
                    // Comparing squares means rejected pairs never need a square root.
                    if (distanceSquared < minDistanceSq) continue;
                    float maxDistanceSq = Mafi.MafiMath.Squared(m_Config.MaxPointDistance + EXTRA_CONNECTION_DISTANCE);
                    if (distanceSquared > maxDistanceSq) continue;
                    float distance = Mafi.MafiMath.Sqrt(distanceSquared);
                    // Using > rather than >= lets a later pair with an equal gap replace the
                    // earlier one.
                    if (distance > minDistance) continue;
                    minDistance = distance;
                    node1 = n1;
                    node2 = n2;
                }
            }

            // PointNode.None left in either slot means no pair qualified.
            if (node1 == PointNode.None || node2 == PointNode.None)
            {
                Log.Warning($"No valid node pair found between Sector {sector1} and Sector {sector2} within distance range [{m_Config.MinPointDistance}, {m_Config.MaxPointDistance}].");
                return;
            }

            // Add connection
            var updatedNode1 = node1.AddConnection(node2.Id);
            var updatedNode2 = node2.AddConnection(node1.Id);

            // Update grid for node1
            int cellX1 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(node1.Location.X, m_Config.MinPointDistance) : 0;
            int cellY1 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(node1.Location.Y, m_Config.MinPointDistance) : 0;
            if (cellX1 >= 0 && cellX1 < m_Grid.GetLength(0) && cellY1 >= 0 && cellY1 < m_Grid.GetLength(1))
            {
                // Removing by ID before adding leaves the bucket holding only the updated node.
                m_Grid[cellX1, cellY1] = m_Grid[cellX1, cellY1].RemovePointById(node1.Id).AddPoint(updatedNode1);
            }
            else
            {
                Log.Error($"Failed to update Node ID {node1.Id} at ({node1.Location.X}, {node1.Location.Y}): Invalid cell ({cellX1}, {cellY1})");
                // If node1's cell is out of range the method returns before any table, list or
                // pair-list change.
                return;
            }

            // Update grid for node2
            int cellX2 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(node2.Location.X, m_Config.MinPointDistance) : 0;
            int cellY2 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(node2.Location.Y, m_Config.MinPointDistance) : 0;
            if (cellX2 >= 0 && cellX2 < m_Grid.GetLength(0) && cellY2 >= 0 && cellY2 < m_Grid.GetLength(1))
            {
                m_Grid[cellX2, cellY2] = m_Grid[cellX2, cellY2].RemovePointById(node2.Id).AddPoint(updatedNode2);
            }
            else
            {
                Log.Error($"Failed to update Node ID {node2.Id} at ({node2.Location.X}, {node2.Location.Y}): Invalid cell ({cellX2}, {cellY2})");
                return;
            }

            // Update dictionary
            m_PointsById[node1.Id] = updatedNode1;
            // The table and the list (found by ID through FindIndex) receive the same replacement
            // values as the grid.
            m_PointsById[node2.Id] = updatedNode2;

            // Update nodes list
            nodes[nodes.FindIndex(n => n.Id == node1.Id)] = updatedNode1;
            nodes[nodes.FindIndex(n => n.Id == node2.Id)] = updatedNode2;

            // Add to connections
            int node1Id = node1.Id + 1; // Convert to non-zero-based
            int node2Id = node2.Id + 1;
            // Stored 1-based with the smaller ID first, so one link always has one form in the
            // list.
            m_Connections.Add((Math.Min(node1Id, node2Id), Math.Max(node1Id, node2Id)));

            // Track connected sector pair
            connectedPairs.Add(sectorPairKey);
        }

        /// <summary>
        /// Runs the stages in a fixed order, each reading and returning the node list with Home at
        /// index 0. PlaceDotsRandomly creates nodes with sector 0, so RealignSectorIds must run
        /// before MakeSectorConnections, which picks nodes by SectorId.
        /// </summary>
        public List<PointNode> BeginMapGeneration()
        {
            var nodes = GenerateSeedNodes();
            nodes = GenerateBackbone(nodes);
            nodes = PlaceDotsRandomly(nodes);
            nodes = RealignSectorIds(nodes);
            nodes = MakeSectorConnections(nodes);
            return nodes;
        }

        /// <summary>
        /// Grows the graph towards MapPointCount by branching new nodes off random non-home
        /// anchors. Each round picks an anchor and makes up to 200 tries of a random direction and
        /// a distance in [MinPointDistance, MaxPointDistance). Directions are kept at least 35°
        /// from the anchor's existing links, and a point is rejected if it is outside the shape,
        /// too close to any node, or its edge crosses a nearby link. After 200 rounds in a row
        /// without a placement the method returns early.
        /// </summary>
        public List<PointNode> PlaceDotsRandomly(List<PointNode> dots)
        {
            int consecutiveFailures = 0;

            if (dots.Count == 0)
            {
                Log.Error("No existing nodes found in m_PointsById; cannot place new nodes.");
                // Throws rather than returning, since an empty list offers no anchor.
                throw new InvalidOperationException("No existing nodes available to anchor new node placements.");
            }

            while (dots.Count < m_Config.MapPointCount)
            {
                if (consecutiveFailures >= EXTRA_CONNECTION_DISTANCE)
                {
                    Log.Info($"[COIExtended] Placed {dots.Count} of {m_Config.MapPointCount} additional nodes within {EXTRA_CONNECTION_DISTANCE} attempts.");
                    return dots;
                }

                // Home is never an anchor, so with Home alone there is nothing to branch from.
                if (dots.Count < 2) return dots;
                // Index 0 is skipped because the list starts with Home. Next excludes its upper
                // bound, so the last index can still be drawn.
                var anchorDot = dots[m_Random.Next(1, dots.Count)]; // Skip home node
                // An anchor that is already at MaxPointConnections is skipped, and the round counts
                // as a failure, so a map of saturated anchors ends.
                if (anchorDot.Connections.Length >= m_Config.MaxPointConnections)
                { consecutiveFailures++; continue; }

                // Collect existing branch directions
                var existingDirections = new List<int>();
                // Directions are whole degrees from the anchor to each linked node, including Home
                // when the anchor is a seed.
                foreach (var connId in anchorDot.Connections)
                {
                    if (m_PointsById.TryGetValue(connId, out var connectedNode))
                    {
                        float dx = connectedNode.Location.X - anchorDot.Location.X;
                        float dy = connectedNode.Location.Y - anchorDot.Location.Y;
                        int direction = (int)Math.Round(Math.Atan2(dy, dx) * (180.0 / Math.PI));
                        direction = (direction + 360) % 360; // Normalize to [0, 359]
                        existingDirections.Add(direction);
                    }
                }

                // Try to place a new point
                bool placed = false;
                // A failure is counted once per anchor round, not per try: a round whose 200 tries
                // are all rejected adds 1 to consecutiveFailures.
                for (int attempt = 0; attempt < EXTRA_CONNECTION_DISTANCE && !placed; attempt++)
                {
                    // Next excludes 360, so angles are whole degrees 0–359. NextDouble lies in [0,
                    // 1), so the distance never quite reaches MaxPointDistance.
                    int angle = m_Random.Next(0, 360); // Random angle in [0, 359]
                    double distance = m_Random.NextDouble() * (m_Config.MaxPointDistance - m_Config.MinPointDistance) + m_Config.MinPointDistance;

                    // Check angular deviation from existing branches
                    bool isValidAngle = true;
                    int minAngleDeviation = 35; // Minimum 35° from existing branches
                    foreach (int existingDir in existingDirections)
                    {
                        int angleDeviation = Math.Abs(angle - existingDir);
                        // Example: a candidate of 350° against a link at 10° gives 340, folded to
                        // 20, which is under 35 and so rejected.
                        angleDeviation = Math.Min(angleDeviation, 360 - angleDeviation); // Circular distance
                        if (angleDeviation < minAngleDeviation)
                        {
                            isValidAngle = false;
                            break;
                        }
                    }

                    // If angle is invalid, try to adjust it
                    if (!isValidAngle)
                    {
                        int bestAngle = angle;
                        int bestDeviation = int.MaxValue;
                        // Candidates step by 35° from angle − 180 to angle + 170, eleven in all,
                        // and the valid one with the smallest offset wins. For a drawn 350°
                        // against a link at 10°, 345 (offset 5) and 20 (offset 30) fail, so 310
                        // (offset 40) is chosen. If no candidate is valid, the try is dropped.
                        for (int candidateAngle = angle - 180; candidateAngle <= angle + 180; candidateAngle += minAngleDeviation)
                        {
                            int normalizedAngle = (candidateAngle + 360) % 360;
                            bool candidateValid = true;
                            foreach (int existingDir in existingDirections)
                            {
                                int angleDeviation = Math.Abs(normalizedAngle - existingDir);
                                angleDeviation = Math.Min(angleDeviation, 360 - angleDeviation);
                                if (angleDeviation < minAngleDeviation)
                                {
                                    candidateValid = false;
                                    break;
                                }
                            }
                            if (candidateValid)
                            {
                                int deviation = Math.Abs(candidateAngle - angle);
                                deviation = Math.Min(deviation, 360 - deviation);
                                if (deviation < bestDeviation)
                                {
                                    bestDeviation = deviation;
                                    bestAngle = normalizedAngle;
                                }
                            }
                        }
                        if (bestDeviation < int.MaxValue)
                        {
                            angle = bestAngle;
                        }
                        else
                        {
                            continue; // Skip invalid angle
                        }
                    }

                    float angleRad = angle * (float)(Math.PI / 180.0);
                    // Casting to int truncates toward zero, so each axis offset can be up to one
                    // unit shorter than the exact value.
                    int newX = anchorDot.Location.X + (int)(Math.Cos(angleRad) * distance);
                    int newY = anchorDot.Location.Y + (int)(Math.Sin(angleRad) * distance);
                    var newPoint = new System.Drawing.Point(newX, newY);

                    // Checks run cheapest first: shape, then spacing against every node, then the
                    // crossing test over nearby links.
                    if (!IsPointInShape(newPoint, out _)) continue;
                    if (!IsPositionValid(newX, newY)) continue;
                    if (IntersectsWithOtherCellConnections(newPoint, anchorDot))
                        continue;

                    // Place new point
                    var newNode = new PointNode(newX, newY, 0, 0, new[] { anchorDot.Id });
                    int cellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(newX, m_Config.MinPointDistance) : 0;
                    int cellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(newY, m_Config.MinPointDistance) : 0;
                    // New nodes carry sector 0 and depth 0 until RealignSectorIds labels them. If
                    // the cell is out of range nothing is stored and the tries go on.
                    if (cellX >= 0 && cellX < m_Grid.GetLength(0) && cellY >= 0 && cellY < m_Grid.GetLength(1))
                    {
                        m_Grid[cellX, cellY] = m_Grid[cellX, cellY].AddPoint(newNode);
                        m_PointsById[newNode.Id] = newNode;
                        dots.Add(newNode);

                        // The anchor's replacement carries the new link and is written to grid,
                        // table and list. IndexOf finds the old value because the anchor was taken
                        // from this list.
                        var updatedAnchorDot = anchorDot.AddConnection(newNode.Id);
                        int anchorCellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(anchorDot.Location.X, m_Config.MinPointDistance) : 0;
                        int anchorCellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(anchorDot.Location.Y, m_Config.MinPointDistance) : 0;
                        if (anchorCellX >= 0 && anchorCellX < m_Grid.GetLength(0) && anchorCellY >= 0 && anchorCellY < m_Grid.GetLength(1))
                        {
                            m_Grid[anchorCellX, anchorCellY] = m_Grid[anchorCellX, anchorCellY].RemovePointById(anchorDot.Id).AddPoint(updatedAnchorDot);
                        }
                        m_PointsById[anchorDot.Id] = updatedAnchorDot;
                        dots[dots.IndexOf(anchorDot)] = updatedAnchorDot;

                        int node1Id = anchorDot.Id + 1;
                        int node2Id = newNode.Id + 1;
                        m_Connections.Add((Math.Min(node1Id, node2Id), Math.Max(node1Id, node2Id)));

                        placed = true;
                        consecutiveFailures = 0; // Reset on successful placement
                    }
                }

                // Increment failure counter if no placement was made
                if (!placed) consecutiveFailures++;
            }

            return dots;
        }

        /// <summary>
        /// Builds a string of length characters drawn from lowercase letters and digits using the
        /// shared SeedGenerator, so successive calls give different strings.
        /// </summary>
        public static string GetRandomSeed(int length = 12)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
            var stringBuilder = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                stringBuilder.Append(chars[SeedGenerator.Next(chars.Length)]);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Accepts a point only inside the map, outside the MapEdgeBuffer band along each edge,
        /// and, for circular maps, inside the circle inset by that buffer. Every rejecting path
        /// sets inBufferZone to true. Example: a 4000×3000 circular map with a buffer of 200 is
        /// centred on (2000, 1500) with radius 1300, so (3400, 1500) is rejected.
        /// </summary>
        private bool IsPointInShape(System.Drawing.Point point, out bool inBufferZone)
        {
            inBufferZone = false;
            // Edges are inclusive: x = 0 and x = MapGridSizeX count as inside the map, before the
            // buffer test.
            bool insideMapBounds = point.X >= 0 && point.X <= m_Config.MapGridSizeX && point.Y >= 0 && point.Y <= m_Config.MapGridSizeY;
            if (!insideMapBounds)
            {
                inBufferZone = true;
                return false;
            }
            bool inBufferZoneBounds = point.X >= m_Config.MapEdgeBuffer && point.X <= m_Config.MapGridSizeX - m_Config.MapEdgeBuffer && point.Y >= m_Config.MapEdgeBuffer && point.Y <= m_Config.MapGridSizeY - m_Config.MapEdgeBuffer;
            if (!inBufferZoneBounds)
            {
                inBufferZone = true;
                return false;
            }
            switch (m_Config.MapShape)
            {
                case ShapeType.Rectangle:
                    return true; // Already checked bounds
                case ShapeType.Circle:
                    float centerX = m_Config.MapGridSizeX / 2f;
                    float centerY = m_Config.MapGridSizeY / 2f;
                    float radius = Math.Min(m_Config.MapGridSizeX, m_Config.MapGridSizeY) / 2f - m_Config.MapEdgeBuffer;
                    float dx = point.X - centerX;
                    float dy = point.Y - centerY;
                    bool inCircle = dx * dx + dy * dy <= radius * radius;
                    if (!inCircle) inBufferZone = true;
                    return inCircle;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Draws up to Count random IDs from 1 to Count − 1 and returns the first one present in
        /// m_PointsById. Returns PointNode.None when the table holds only Home or every draw
        /// misses. IDs at or above Count are never drawn.
        /// </summary>
        public PointNode PickRandomNonHomeNode()
        {
            int count = m_PointsById.Count;
            if (count <= 1)
            {
                return PointNode.None; // Return the None placeholder instead of null
            }
            for (int attempt = 0; attempt < count; attempt++)
            {
                int randomId = m_Random.Next(1, count);
                if (m_PointsById.TryGetValue(randomId, out PointNode node))
                {
                    return node; // Valid non-home node found
                }
            }
            return PointNode.None; // Fallback if no valid node is found
        }

        /// <summary>
        /// Widens [minAngle, maxAngle] by MaxBranchAngleDeviation on each side, then scales the low
        /// end down and the high end up by tolerance, and draws a whole degree inclusively.
        /// Example: 30 to 60 with a deviation of 20 and a tolerance of 10% gives 90% of 10 = 9 and
        /// 110% of 80 = 88.
        /// </summary>
        public AngleDegrees1f PickRandomAngle(int minAngle, int maxAngle, Percent tolerance)
        {
            // Apply tolerance to the angle range: lower bound decreased, upper bound increased
            // Apply MaxBranchAngleDeviation to further expand both bounds; ensure minimum range
            // of HARD_MIN_ANGLE_RANGE degrees for visual breathing space
            int adjustedMin = (Percent.Hundred - tolerance).Apply(minAngle - m_Config.MaxBranchAngleDeviation);
            int adjustedMax = (Percent.Hundred + tolerance).Apply(maxAngle + m_Config.MaxBranchAngleDeviation);
            if (adjustedMax - adjustedMin < HARD_MIN_ANGLE_RANGE)
            {
                adjustedMax = adjustedMin + HARD_MIN_ANGLE_RANGE;
            }
            // Next excludes its upper bound, hence the + 1 that makes adjustedMax reachable.
            return AngleDegrees1f.FromDegrees(m_Random.Next(adjustedMin, adjustedMax + 1));
        }

        /// <summary>
        /// Returns a whole distance drawn inclusively from the configured range widened by
        /// tolerancePct, kept inside [50, 1000]. Example: Min 200, Max 400 and 10% give [180, 440];
        /// Min 980 with 10% gives effectiveMax 1000 and a result in [882, 1000].
        /// </summary>
        public int PickRandomDistance(Percent tolerancePct)
        {
            // Compute effective soft range
            int effectiveMin = Mafi.MafiMath.Max(HARD_MIN_POINT_DISTANCE, m_Config.MinPointDistance);
            // The upper end is raised to at least min + 50 before capping, so a MaxPointDistance
            // below the minimum still yields a usable range.
            int effectiveMax = Mafi.MafiMath.Min(HARD_MAX_POINT_DISTANCE, Mafi.MafiMath.Max(effectiveMin + 50, m_Config.MaxPointDistance));

            // Apply tolerance to the soft range (±%)
            int toleranceMin = Mafi.MafiMath.Max(HARD_MIN_POINT_DISTANCE, (Percent.Hundred - tolerancePct).Apply(effectiveMin));
            int toleranceMax = Mafi.MafiMath.Min(HARD_MAX_POINT_DISTANCE, (Percent.Hundred + tolerancePct).Apply(effectiveMax));

            // Ensure toleranceMax is at least toleranceMin + 50
            if (toleranceMax < toleranceMin + 50)
            {
                // Near the cap the range can still be narrower than 50: a toleranceMin of 990
                // leaves a maximum of 1000.
                toleranceMax = Mafi.MafiMath.Min(HARD_MAX_POINT_DISTANCE, toleranceMin + 50);
            }

            // Return random distance in the tolerance range
            return m_Random.Next(toleranceMin, toleranceMax + 1);
        }

        /// <summary>
        /// Reassigns SectorIds by walking the graph outward from each of the home node’s connections,
        /// giving every reachable node the sector of its seed; nodes that are not reached get sector 0.
        /// </summary>
        public List<PointNode> RealignSectorIds(List<PointNode> nodes)
        {
            if (!m_PointsById.TryGetValue(0, out PointNode homeNode))
            {
                Log.Error("Home node with ID 0 not found; cannot realign SectorIds.");
                return nodes;
            }
            // Sector IDs are numbered by the order of Home's Connections, not by the slices in
            // m_Sectors, and at most that many walks run.
            int sectorCount = homeNode.Connections.Length;
            // Reset all nodes to sector 0
            for (int i = 0; i < nodes.Count; i++)
            {
                var node = nodes[i];
                var unclaimedNode = node.WithNewSectorId(0);
                m_PointsById[node.Id] = unclaimedNode;
                nodes[i] = unclaimedNode;
            }
            var initialSeeds = new List<PointNode>();
            foreach (int connId in homeNode.Connections)
            {
                if (m_PointsById.TryGetValue(connId, out PointNode seedNode))
                    initialSeeds.Add(seedNode);
            }
            int nextSectorId = 1;
            // Home is marked visited from the start, so no walk passes through it and it keeps
            // sector 0. Otherwise the first walk could cross Home into every other branch.
            var visitedIds = new Mafi.Collections.Set<int> { homeNode.Id };
            var queue = new Queueue<PointNode>();
            // Each seed starts a breadth-first walk over the nodes' Connections; neighbours
            // already claimed by an earlier walk are not taken again.
            foreach (var seedNode in initialSeeds)
            {
                if (nextSectorId > sectorCount) break;
                queue.Enqueue(seedNode);
                visitedIds.Add(seedNode.Id);
                var claimedSeed = seedNode.WithNewSectorId(nextSectorId);
                m_PointsById[seedNode.Id] = claimedSeed;
                nodes[nodes.FindIndex(n => n.Id == seedNode.Id)] = claimedSeed;
                while (queue.Count > 0)
                {
                    var current = queue.Dequeue();
                    foreach (int connId in current.Connections)
                    {
                        // Links back to Home are skipped here as well as through visitedIds.
                        if (connId == homeNode.Id) continue;
                        // Neighbours are read from m_PointsById, so the walk follows the current
                        // link arrays.
                        if (!visitedIds.Contains(connId) && m_PointsById.TryGetValue(connId, out PointNode nextNode))
                        {
                            queue.Enqueue(nextNode);
                            visitedIds.Add(connId);
                            var claimedNode = nextNode.WithNewSectorId(nextSectorId);
                            m_PointsById[connId] = claimedNode;
                            nodes[nodes.FindIndex(n => n.Id == connId)] = claimedNode;
                        }
                    }
                }
                nextSectorId++;
            }
            // Reset unvisited nodes to sector 0
            for (int i = 0; i < nodes.Count; i++)
            {
                var node = nodes[i];
                if (!visitedIds.Contains(node.Id))
                {
                    var unclaimedNode = node.WithNewSectorId(0);
                    m_PointsById[node.Id] = unclaimedNode;
                    nodes[i] = unclaimedNode;
                }
            }
            // Rebuild grid
            InitializeGrid();
            // The grid is rebuilt from the list so every bucket holds the relabelled values. A
            // node whose cell is out of range is logged and left out of the grid but stays in the
            // table.
            foreach (var node in nodes)
            {
                int cellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(node.Location.X, m_Config.MinPointDistance) : 0;
                int cellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(node.Location.Y, m_Config.MinPointDistance) : 0;
                int gridWidth = m_Grid.GetLength(0);
                int gridHeight = m_Grid.GetLength(1);
                if (cellX < 0)
                {
                    Log.Error($"Failed to place Node ID {node.Id} at ({node.Location.X}, {node.Location.Y}) in grid: Invalid cell X ({cellX})");
                    continue;
                }
                if (cellX >= gridWidth)
                {
                    Log.Error($"Failed to place Node ID {node.Id} at ({node.Location.X}, {node.Location.Y}) in grid: Invalid cell X ({cellX})");
                    continue;
                }
                if (cellY < 0)
                {
                    Log.Error($"Failed to place Node ID {node.Id} at ({node.Location.X}, {node.Location.Y}) in grid: Invalid cell Y ({cellY})");
                    continue;
                }
                if (cellY >= gridHeight)
                {
                    Log.Error($"Failed to place Node ID {node.Id} at ({node.Location.X}, {node.Location.Y}) in grid: Invalid cell Y ({cellY})");
                    continue;
                }
                m_Grid[cellX, cellY] = m_Grid[cellX, cellY].AddPoint(node);
            }
            // Log inter-sector connections
            foreach (var conn in m_Connections)
            {
                // The walk follows every non-home link in the nodes' Connections arrays, so this
                // pass reports only entries of m_Connections whose ends were left in different
                // nonzero sectors; links touching an unclaimed node are ignored.
                int node1Id = conn.Item1;
                int node2Id = conn.Item2;
                int idA = node1Id - 1;
                int idB = node2Id - 1;
                if (!m_PointsById.TryGetValue(idA, out PointNode nodeA)) continue;
                if (!m_PointsById.TryGetValue(idB, out PointNode nodeB)) continue;
                if (nodeA.SectorId == nodeB.SectorId) continue;
                if (nodeA.SectorId == 0) continue;
                if (nodeB.SectorId == 0) continue;
                Log.Warning($"Inter-sector connection found: Node {node1Id} (Sector {nodeA.SectorId}) to Node {node2Id} (Sector {nodeB.SectorId})");
            }
            return nodes;
        }

        /// <summary>
        /// Converts a distance and angle into an integer x/y offset by rounding each component of
        /// the fixed-point direction vector. The result is relative, not a map position.
        /// </summary>
        public Point GetGridOffsetFromDistanceAndAngle(int distance, AngleDegrees1f angle)
        {
            // Convert the angle and distance into an x/y offset
            var angleDirVector = angle.DirectionVectorOfSize(Mafi.Fix32.FromInt(distance));
            var xDist = angleDirVector.X.ToIntRounded();
            var yDist = angleDirVector.Y.ToIntRounded();

            return new System.Drawing.Point(xDist, yDist);
        }

        /// <summary>
        /// Places the configured static locations as depth-0, sector-0 nodes, and the first of them
        /// becomes Home. A first location outside the usable shape is moved to the map centre,
        /// while a later one outside it is skipped. Since every rejection sets inBufferZone, an
        /// out-of-shape location grows the map first. If nothing was placed, a default Home goes to
        /// the centre.
        /// </summary>
        private void SetupStaticLocations()
        {
            // Counts entries handled, placed or skipped alike; 0 means Home has not been handled
            // yet.
            int connectionCounter = 0;
            foreach (var startingPosition in m_Config.StaticLocations)
            {
                System.Drawing.Point position = startingPosition;
                if (!IsPointInShape(startingPosition, out bool inBufferZone))
                {
                    if (inBufferZone)
                    {
                        // The map grows even when the entry is then skipped, so each rejected
                        // later location enlarges it once more.
                        ExpandMap();
                        if (connectionCounter == 0)
                        {
                            // The centre is taken after the expansion, so Home lands in the middle
                            // of the grown map.
                            position = new System.Drawing.Point(m_Config.MapGridSizeX / 2, m_Config.MapGridSizeY / 2);
                        }
                        else
                        {
                            connectionCounter++;
                            continue;
                        }
                    }
                    else
                    {
                        if (connectionCounter == 0)
                        {
                            position = new System.Drawing.Point(m_Config.MapGridSizeX / 2, m_Config.MapGridSizeY / 2);
                        }
                        else
                        {
                            connectionCounter++;
                            continue;
                        }
                    }
                }
                // Static nodes start with no links given.
                var newPoint = new PointNode(position.X, position.Y, sectorId: 0, depthLevel: 0);
                int cellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(position.X, m_Config.MinPointDistance) : 0;
                int cellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(position.Y, m_Config.MinPointDistance) : 0;
                if (cellX >= 0 && cellX < m_Grid.GetLength(0) && cellY >= 0 && cellY < m_Grid.GetLength(1))
                {
                    m_Grid[cellX, cellY] = m_Grid[cellX, cellY].AddPoint(newPoint);
                    m_PointsById[newPoint.Id] = newPoint;
                }
                else
                {
                    Log.Error($"Failed to place static node at ({position.X}, {position.Y}): Invalid cell ({cellX}, {cellY})");
                }
                connectionCounter++;
            }
            // Safeguard: Ensure at least one node exists
            if (m_PointsById.Count == 0)
            {
                // Reached when StaticLocations is empty or every placement hit an out-of-range
                // cell.
                var position = new System.Drawing.Point(m_Config.MapGridSizeX / 2, m_Config.MapGridSizeY / 2);
                var defaultNode = new PointNode(position.X, position.Y, sectorId: 0, depthLevel: 0);
                int cellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(position.X, m_Config.MinPointDistance) : 0;
                int cellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(position.Y, m_Config.MinPointDistance) : 0;
                if (cellX >= 0 && cellX < m_Grid.GetLength(0) && cellY >= 0 && cellY < m_Grid.GetLength(1))
                {
                    m_Grid[cellX, cellY] = m_Grid[cellX, cellY].AddPoint(defaultNode);
                    m_PointsById[defaultNode.Id] = defaultNode;
                }
                else
                {
                    Log.Error($"Failed to place default home node at ({position.X}, {position.Y}): Invalid cell ({cellX}, {cellY})");
                }
            }
        }

        /// <summary>
        /// Checks a point against every node in m_PointsById by squared distance in long
        /// arithmetic, ignoring excludeNodeId. A minDistance of 0 or less means MinPointDistance,
        /// and seed mode raises the minimum to at least 50. Exactly the minimum is allowed: with
        /// 200, a node offset by (120, 160) passes, while one offset by (90, 120), 150 away, fails.
        /// </summary>
        private bool IsPositionValid(int x, int y, int minDistance = 0, int excludeNodeId = -1, bool isSeedPlacement = false)
        {
            if (minDistance <= 0) minDistance = m_Config.MinPointDistance; // Fallback to config
            int effectiveMinDistance = isSeedPlacement ? Mafi.MafiMath.Max(minDistance, HARD_MIN_POINT_DISTANCE) : minDistance;
            long minDistanceSquared = (long)effectiveMinDistance * effectiveMinDistance;
            foreach (var pointNode in m_PointsById.Values)
            {
                if (pointNode.Id == excludeNodeId) continue;
                int dx = x - pointNode.Location.X;
                int dy = y - pointNode.Location.Y;
                long distanceSquared = (long)dx * dx + (long)dy * dy;
                if (distanceSquared < minDistanceSquared) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the sign of the cross product of q − p and r − q: 0 when the three points are
        /// collinear, and +1 or −1 for the two turn directions. The products are widened to long so
        /// large coordinates cannot overflow int.
        /// </summary>
        private static int Orientation(System.Drawing.Point p, System.Drawing.Point q, System.Drawing.Point r)
        {
            long val = (long) (q.Y - p.Y) * (r.X - q.X) - (long) (q.X - p.X) * (r.Y - q.Y);
            return Mafi.MafiMath.Sign(val);
        }

        /// <summary>
        /// Returns <c>true</c> if point q lies within the axis-aligned bounding box of segment pr.
        /// Helper for collinear-intersection checks in <see cref="DoSegmentsIntersect"/>.
        /// </summary>
        private static bool OnSegment(System.Drawing.Point p, System.Drawing.Point q, System.Drawing.Point r)
        {
            return q.X <= Mafi.MafiMath.Max(p.X, r.X) && q.X >= Mafi.MafiMath.Min(p.X, r.X) &&
                   q.Y <= Mafi.MafiMath.Max(p.Y, r.Y) && q.Y >= Mafi.MafiMath.Min(p.Y, r.Y);
        }

        /// <summary>
        /// Segments p1–p2 and p3–p4 cross when each segment's endpoints fall on different sides of
        /// the other. In the collinear cases, any endpoint lying within the other segment's box
        /// also counts. Touching counts too, so segments sharing an endpoint always intersect,
        /// which is why callers skip links ending at the anchor or the current node. Example:
        /// (0,0)–(10,10) and (0,10)–(10,0) give o1 = −1, o2 = +1, o3 = +1, o4 = −1.
        /// </summary>
        public bool DoSegmentsIntersect(System.Drawing.Point p1, System.Drawing.Point p2, System.Drawing.Point p3, System.Drawing.Point p4)
        {
            int o1 = Orientation(p1, p2, p3);
            int o2 = Orientation(p1, p2, p4);
            int o3 = Orientation(p3, p4, p1);
            int o4 = Orientation(p3, p4, p2);
            if (o1 != o2 && o3 != o4)
                return true;
            if (o1 == 0 && OnSegment(p1, p3, p2)) return true;
            if (o2 == 0 && OnSegment(p1, p4, p2)) return true;
            if (o3 == 0 && OnSegment(p3, p1, p4)) return true;
            if (o4 == 0 && OnSegment(p3, p2, p4)) return true;
            return false;
        }

        /// <summary>
        /// Grows one chain per sector outward from its seed, in rounds. Each round visits the
        /// active sectors shallowest first and gives each up to 50 attempts to add one node. A
        /// candidate must keep the required deviation from the bearing, turn at most 90° from the
        /// outward bearing, stay in the shape and in the sector's slice as seen from Home, not
        /// cross its own chain, and keep spacing; a crossing of another chain triggers a mirrored
        /// retry. A sector drops out when a step leaves the shape, the deviation cannot be met, or
        /// its attempts run out; the run ends when a round adds nothing or the node cap is reached.
        /// </summary>
        private List<PointNode> GenerateBackbone(List<PointNode> seedNodes)
        {
            if (!m_PointsById.TryGetValue(0, out PointNode homeNode))
            {
                Log.Error("Home node with ID 0 not found; cannot generate backbone nodes");
                return seedNodes;
            }
            int effectiveMinDeviation = BACKBONE_MIN_DEVIATION + m_Config.MaxBranchAngleDeviation / 2;
            effectiveMinDeviation = Math.Max(EFFECTIVE_MIN_DEVIATION_LOWER_BOUND, Math.Min(EFFECTIVE_MIN_DEVIATION_UPPER_BOUND, effectiveMinDeviation));

            var nodes = new List<PointNode>(seedNodes);
            var sectorPaths = new Dictionary<int, List<System.Drawing.Point>>();
            for (int sectorId = 1; sectorId <= m_Config.NumOfSectors; sectorId++)
                sectorPaths[sectorId] = new List<System.Drawing.Point>();

            var activeSectorNodes = new Dictionary<int, PointNode>();
            var sectorDepths = new Dictionary<int, int>();
            foreach (var node in seedNodes)
            {
                // Seeds with sector 0, such as Home, are skipped; each other seed starts its
                // sector at depth 1 with a path holding only the seed.
                if (node.SectorId == 0) continue;
                int sectorId = node.SectorId;
                activeSectorNodes[sectorId] = node;
                sectorDepths[sectorId] = 1;
                sectorPaths[sectorId].Add(new System.Drawing.Point(node.Location.X, node.Location.Y));
            }

            // Limit backbone size to half the target point count plus one node per sector, and to
            // the number of locations the map can hold
            int maxBackboneNodes = Math.Min((int)(m_Config.MapPointCount * 0.5f) + m_Config.NumOfSectors, MapGeneratorConfig.EstimateLocationCount(m_Config));
            bool madeProgress = true;
            // Example: MapPointCount 40 with 4 sectors allows 24 nodes, Home and the seeds
            // included, unless EstimateLocationCount is smaller. The cap is tested only between
            // rounds, so the total can end above it by fewer than the number of active sectors.
            while (madeProgress && nodes.Count < maxBackboneNodes)
            {
                madeProgress = false;
                // Sorting by depth lets shallow sectors grow first; OrderBy is stable, so equal
                // depths keep the dictionary's order.
                var sectorOrder = activeSectorNodes.Keys.OrderBy(s => sectorDepths[s]).ToList();
                foreach (var sectorId in sectorOrder)
                {
                    var current = activeSectorNodes[sectorId];
                    int currentDepth = sectorDepths[sectorId] + 1;

                    // Always grow backbone nodes away from the home node; capped by maxPoints above.
                    int currentX = current.Location.X;
                    int currentY = current.Location.Y;
                    var currentConnections = new List<int>(current.Connections);

                    int homeX = homeNode.Location.X;
                    int homeY = homeNode.Location.Y;
                    int dx = currentX - homeX;
                    int dy = currentY - homeY;
                    float degrees = MafiMath.Atan2(dy.ToFix32(), dx.ToFix32()).Degrees.ToFloat();
                    // previousDirection holds the bearing from Home to the current node, rounded
                    // to a whole degree in 0–359; it stays fixed through the attempts below.
                    int previousDirection = (int)Math.Round(degrees);
                    previousDirection = (previousDirection + 360) % 360;
                    // The slice for this ID comes from m_Sectors, with its bounds rounded to whole
                    // degrees.
                    var sectorData = m_Sectors.Find(s => s.sectorId == sectorId);
                    int dynamicMinAngleInt = (int)Math.Round(sectorData.minAngle);
                    int dynamicMaxAngleInt = (int)Math.Round(sectorData.maxAngle);

                    const int maxSectorAttempts = 50;
                    int sectorAttempt = 0;
                    bool inBufferZone = false;
                    bool shouldRemoveSector = false;

                    while (sectorAttempt < maxSectorAttempts)
                    {
                        sectorAttempt++;

                        // currentAngleInt equals previousDirection, since the current position
                        // does not change within this loop; currentDistance appears only in log
                        // messages.
                        dx = currentX - homeNode.Location.X;
                        dy = currentY - homeNode.Location.Y;
                        degrees = MafiMath.Atan2(dy.ToFix32(), dx.ToFix32()).Degrees.ToFloat();
                        int currentAngleInt = (int)Math.Round(degrees);
                        currentAngleInt = (currentAngleInt + 360) % 360;
                        int currentDistance = (int)Math.Round(Math.Sqrt(dx * dx + dy * dy));
                        currentDistance = Math.Max(currentDistance, 1);

                        int minAngle = dynamicMinAngleInt;
                        int maxAngle = dynamicMaxAngleInt;

                        minAngle = (minAngle + 360) % 360;
                        maxAngle = (maxAngle + 360) % 360;

                        int minChange = (previousDirection - (int)MAX_ANGLE_CHANGE + 360) % 360;
                        int maxChange = (previousDirection + (int)MAX_ANGLE_CHANGE) % 360;
                        minChange = (minChange + 360) % 360;
                        maxChange = (maxChange + 360) % 360;

                        int finalMinAngle = 0, finalMaxAngle = 0;
                        // A range is kept as from/to; when from > to it wraps through 0 and is
                        // split below into [from, 359] and [0, to].
                        bool isDynamicRangeWrapped = minAngle > maxAngle;
                        bool isChangeRangeWrapped = minChange > maxChange;
                        var dynamicRanges = new List<(int, int)>();
                        if (isDynamicRangeWrapped)
                        {
                            dynamicRanges.Add((minAngle, 359));
                            dynamicRanges.Add((0, maxAngle));
                        }
                        else
                        {
                            dynamicRanges.Add((minAngle, maxAngle));
                        }
                        var changeRanges = new List<(int, int)>();
                        if (isChangeRangeWrapped)
                        {
                            changeRanges.Add((minChange, 359));
                            changeRanges.Add((0, maxChange));
                        }
                        else
                        {
                            changeRanges.Add((minChange, maxChange));
                        }
                        // Each piece of the slice is intersected with each piece of the change
                        // window. With the slice 300–30 and the window 285–255, the overlaps are
                        // 300–359 and 0–30.
                        var overlaps = new List<(int, int)>();
                        foreach (var dynamicRange in dynamicRanges)
                        {
                            foreach (var changeRange in changeRanges)
                            {
                                int intersectionStart = Math.Max(dynamicRange.Item1, changeRange.Item1);
                                int intersectionEnd = Math.Min(dynamicRange.Item2, changeRange.Item2);
                                if (intersectionEnd >= intersectionStart)
                                {
                                    overlaps.Add((intersectionStart, intersectionEnd));
                                }
                            }
                        }
                        if (overlaps.Count > 0)
                        {
                            int bestStart = 0, bestEnd = 0;
                            int minDeviation = int.MaxValue;
                            foreach (var overlap in overlaps)
                            {
                                int overlapCenter = (overlap.Item1 + overlap.Item2) / 2;
                                // The overlap whose integer centre is nearest the bearing wins.
                                // Example: an overlap of 100–140 with bearing 90 has centre 120,
                                // giving (120 − 90 + 180) % 360 − 180 = 30.
                                int deviation = Math.Abs((overlapCenter - previousDirection + 180) % 360 - 180);
                                if (deviation < minDeviation)
                                {
                                    minDeviation = deviation;
                                    bestStart = overlap.Item1;
                                    bestEnd = overlap.Item2;
                                }
                            }
                            finalMinAngle = bestStart;
                            finalMaxAngle = bestEnd;
                        }
                        else
                        {
                            // With no overlap, the final range runs between the slice bound and
                            // the change bound nearest the bearing, ordered numerically, and a
                            // warning is logged.
                            var dynamicBounds = new[] { minAngle, maxAngle };
                            var changeBounds = new[] { minChange, maxChange };
                            int closestDynamicBound = dynamicBounds.OrderBy(b => Math.Abs((b - previousDirection + 180) % 360 - 180)).First();
                            int closestChangeBound = changeBounds.OrderBy(b => Math.Abs((b - previousDirection + 180) % 360 - 180)).First();
                            finalMinAngle = Math.Min(closestDynamicBound, closestChangeBound);
                            finalMaxAngle = Math.Max(closestDynamicBound, closestChangeBound);
                            Log.Warning($"No valid angle range intersection for sector {sectorId} at distance {currentDistance}. " +
                                $"Dynamic range: [{minAngle}, {maxAngle}], Change range: [{minChange}, {maxChange}]. " +
                                $"Falling back to closest bounds: [{finalMinAngle}, {finalMaxAngle}]");
                        }
                        // From here on the flag describes the final range rather than the slice.
                        isDynamicRangeWrapped = finalMinAngle > finalMaxAngle;
                        if (finalMaxAngle < finalMinAngle && !isDynamicRangeWrapped)
                        {
                            Log.Warning($"Final angle range invalid for sector {sectorId} at distance {currentDistance}: [{finalMinAngle}, {finalMaxAngle}]. Using previous direction ± 30° as fallback");
                            finalMinAngle = (previousDirection - 30 + 360) % 360;
                            finalMaxAngle = (previousDirection + 30) % 360;
                        }

                        // range counts the whole degrees in the final range: 100–140 gives 41, and
                        // a wrapped 300–30 would give 91.
                        int range = isDynamicRangeWrapped ?
                            (360 - finalMinAngle + finalMaxAngle + 1) :
                            (finalMaxAngle - finalMinAngle + 1);
                        if (range <= 0)
                        {
                            Log.Error($"Computed angle range for sector {sectorId} at distance {currentDistance} is invalid: [{finalMinAngle}, {finalMaxAngle}]. Using previous direction ± 30° as fallback");
                            finalMinAngle = (previousDirection - 30 + 360) % 360;
                            finalMaxAngle = (previousDirection + 30) % 360;
                            range = (finalMaxAngle - finalMinAngle + 1);
                        }

                        // These windows reach effectiveMinDeviation either side of the bearing and
                        // of its opposite. For bearing 90 and deviation 30 they are 60–120 and
                        // 240–300. Near 0 a window wraps: bearing 10 gives 340–40.
                        int lowerBufferEnd = (previousDirection - effectiveMinDeviation + 360) % 360;
                        int upperBufferStart = (previousDirection + effectiveMinDeviation) % 360;
                        int backwardBufferEnd = (previousDirection + 180 - effectiveMinDeviation + 360) % 360;
                        int backwardBufferStart = (previousDirection + 180 + effectiveMinDeviation) % 360;
                        bool forwardBufferWrapped = lowerBufferEnd > upperBufferStart;
                        bool backwardBufferWrapped = backwardBufferEnd > backwardBufferStart;

                        var mainRanges = new List<(int, int)>();
                        if (isDynamicRangeWrapped)
                        {
                            mainRanges.Add((finalMinAngle, 359));
                            mainRanges.Add((0, finalMaxAngle));
                        }
                        else
                        {
                            mainRanges.Add((finalMinAngle, finalMaxAngle));
                        }

                        var forwardBufferRanges = new List<(int, int)>();
                        if (forwardBufferWrapped)
                        {
                            forwardBufferRanges.Add((lowerBufferEnd, 359));
                            forwardBufferRanges.Add((0, upperBufferStart));
                        }
                        else
                        {
                            forwardBufferRanges.Add((lowerBufferEnd, upperBufferStart));
                        }

                        var backwardBufferRanges = new List<(int, int)>();
                        if (backwardBufferWrapped)
                        {
                            backwardBufferRanges.Add((backwardBufferEnd, 359));
                            backwardBufferRanges.Add((0, backwardBufferStart));
                        }
                        else
                        {
                            backwardBufferRanges.Add((backwardBufferEnd, backwardBufferStart));
                        }

                        // validRanges holds the parts of the final range that fall inside either
                        // window.
                        var validRanges = new List<(int, int)>();
                        foreach (var mainRange in mainRanges)
                        {
                            foreach (var forwardRange in forwardBufferRanges)
                            {
                                int intersectionStart = Math.Max(mainRange.Item1, forwardRange.Item1);
                                int intersectionEnd = Math.Min(mainRange.Item2, forwardRange.Item2);
                                if (intersectionEnd >= intersectionStart)
                                {
                                    validRanges.Add((intersectionStart, intersectionEnd));
                                }
                            }
                            foreach (var backwardRange in backwardBufferRanges)
                            {
                                int intersectionStart = Math.Max(mainRange.Item1, backwardRange.Item1);
                                int intersectionEnd = Math.Min(mainRange.Item2, backwardRange.Item2);
                                if (intersectionEnd >= intersectionStart)
                                {
                                    validRanges.Add((intersectionStart, intersectionEnd));
                                }
                            }
                        }

                        // The sector survives when some part is at least effectiveMinDeviation
                        // wide or holds an angle whose value under the deviation formula reaches
                        // it. Example: range 100–200 with bearing 90 and deviation 30 leaves the
                        // part 100–120, only 21 wide, but 120 is 30 from 90, so it passes.
                        bool canSatisfyDeviation = false;
                        foreach (var validRange in validRanges)
                        {
                            int rangeSize = validRange.Item2 - validRange.Item1 + 1;
                            if (rangeSize >= effectiveMinDeviation)
                            {
                                canSatisfyDeviation = true;
                                break;
                            }
                            for (int angle = validRange.Item1; angle <= validRange.Item2; angle++)
                            {
                                int normalizedAngle = (angle + 360) % 360;
                                int deviation = Math.Abs((normalizedAngle - previousDirection + 180) % 360 - 180);
                                if (deviation >= effectiveMinDeviation)
                                {
                                    canSatisfyDeviation = true;
                                    break;
                                }
                            }
                            if (canSatisfyDeviation) break;
                        }

                        if (!canSatisfyDeviation)
                        {
                            shouldRemoveSector = true;
                            break;
                        }

                        // Up to 10 draws from the final range look for an angle at least
                        // effectiveMinDeviation from the bearing; if all of them fail, the sector
                        // is dropped rather than retried.
                        const int maxAngleAttempts = 10;
                        int randomAngle = 0;
                        int angleDeviation = 0;
                        int angleAttempts = 0;
                        do
                        {
                            // Wrapped ranges are drawn upward from finalMinAngle and folded past
                            // 359 back to 0.
                            randomAngle = finalMinAngle + m_Random.Next(range);
                            if (isDynamicRangeWrapped && randomAngle > 359)
                            {
                                randomAngle -= 360;
                            }
                            randomAngle = (randomAngle + 360) % 360;
                            angleAttempts++;
                            angleDeviation = Math.Abs((randomAngle - previousDirection + 180) % 360 - 180);
                        } while (angleDeviation < effectiveMinDeviation && angleAttempts < maxAngleAttempts);

                        if (angleAttempts >= maxAngleAttempts && angleDeviation < effectiveMinDeviation)
                        {
                            shouldRemoveSector = true;
                            break;
                        }

                        // The step direction must stay within 90° of the outward bearing from
                        // Home; a wider turn uses up one of the 50 attempts.
                        int angleChange = Math.Abs((randomAngle - currentAngleInt + 180) % 360 - 180);
                        if (angleChange > 90)
                        {
                            continue;
                        }

                        // The step length includes MaxPointDistance itself, since Next's upper
                        // bound is raised by one.
                        var distance = m_Random.Next(m_Config.MinPointDistance, m_Config.MaxPointDistance + 1);
                        float finalRadians = randomAngle * (float)(Math.PI / 180.0);
                        float newX = currentX + distance * Mafi.MafiMath.Cos(finalRadians);
                        float newY = currentY + distance * Mafi.MafiMath.Sin(finalRadians);
                        var newPoint = new System.Drawing.Point((int)Math.Round(newX), (int)Math.Round(newY));

                        // Every rejection by IsPointInShape sets inBufferZone, so a step leaving
                        // the shape ends this sector's growth, and the flag removes it from the
                        // active set below.
                        if (!IsPointInShape(newPoint, out inBufferZone))
                        {
                            if (inBufferZone)
                            {
                                break; // Reached the map edge; stop growing this sector
                            }

                            int alternativeAngle = (randomAngle + 180) % 360;
                            finalRadians = alternativeAngle * (float)(Math.PI / 180.0);
                            newX = currentX + distance * Mafi.MafiMath.Cos(finalRadians);
                            newY = currentY + distance * Mafi.MafiMath.Sin(finalRadians);
                            var alternativePoint = new System.Drawing.Point((int)Math.Round(newX), (int)Math.Round(newY));
                            if (!IsPointInShape(alternativePoint, out inBufferZone))
                            {
                                if (inBufferZone)
                                {
                                    break; // Reached the map edge; stop growing this sector
                                }
                                continue; // Skip if opposite angle is also outside main shape
                            }
                            newPoint = alternativePoint;
                            randomAngle = alternativeAngle;
                        }

                        // Check angular inequality from homeNode
                        float newDx = newPoint.X - homeNode.Location.X;
                        float newDy = newPoint.Y - homeNode.Location.Y;
                        degrees = MafiMath.Atan2(newDy.ToFix32(), newDx.ToFix32()).Degrees.ToFloat();
                        float newAngleFloat = degrees;
                        newAngleFloat = (newAngleFloat + 360) % 360;
                        var homeAngleToNewPoint = newAngleFloat;
                        // The new point must still lie inside the sector's slice as seen from
                        // home. The slice may wrap, which is why the comparison uses either OR or
                        // AND; the sector's own bounds tell, not the final range's.
                        bool isAngleValid = dynamicMinAngleInt > dynamicMaxAngleInt ?
                            (homeAngleToNewPoint >= dynamicMinAngleInt || homeAngleToNewPoint <= dynamicMaxAngleInt) :
                            (homeAngleToNewPoint >= dynamicMinAngleInt && homeAngleToNewPoint <= dynamicMaxAngleInt);

                        // If the point falls outside the slice, the step is mirrored through the
                        // current node (angle + 180). The mirrored point is kept only if its
                        // bearing from Home lies inside the slice; otherwise the attempt is spent.
                        if (!isAngleValid)
                        {
                            // Try opposite angle as fallback
                            int alternativeAngle = (randomAngle + 180) % 360;
                            finalRadians = alternativeAngle * (float)(Math.PI / 180.0);
                            newX = currentX + distance * Mafi.MafiMath.Cos(finalRadians);
                            newY = currentY + distance * Mafi.MafiMath.Sin(finalRadians);
                            var alternativePoint = new System.Drawing.Point((int)Math.Round(newX), (int)Math.Round(newY));
                            newDx = alternativePoint.X - homeNode.Location.X;
                            newDy = alternativePoint.Y - homeNode.Location.Y;
                            degrees = MafiMath.Atan2(newDy.ToFix32(), newDx.ToFix32()).Degrees.ToFloat();
                            float altAngleFloat = degrees;
                            altAngleFloat = (altAngleFloat + 360) % 360;
                            bool isAltAngleValid = dynamicMinAngleInt > dynamicMaxAngleInt ?
                                (altAngleFloat >= dynamicMinAngleInt || altAngleFloat <= dynamicMaxAngleInt) :
                                (altAngleFloat >= dynamicMinAngleInt && altAngleFloat <= dynamicMaxAngleInt);

                            if (isAltAngleValid)
                            {
                                newPoint = alternativePoint;
                                randomAngle = alternativeAngle;
                            }
                            else
                            {
                                continue;
                            }
                        }

                        // Check intersections with this sector's own path
                        var currentPath = sectorPaths[sectorId];
                        // Example: a path of four points checks segments 0–1 and 1–2. Segment 2–3
                        // ends at the current node, which DoSegmentsIntersect would always report
                        // as touching.
                        var currentLoc = new System.Drawing.Point(currentX, currentY);
                        bool interSectorIntersects = false;
                        for (int i = 0; i < currentPath.Count - 2; i++) // Skip last segment to allow connection to current
                        {
                            var p1 = currentPath[i];
                            var p2 = currentPath[i + 1];
                            if (DoSegmentsIntersect(currentLoc, newPoint, p1, p2))
                            {
                                interSectorIntersects = true;
                                break;
                            }
                        }

                        // On a crossing, the mirrored step is tested against the same path; if it
                        // crosses as well, the attempt is spent.
                        if (interSectorIntersects)
                        {
                            int alternativeAngle = (randomAngle + 180) % 360;
                            finalRadians = alternativeAngle * (float)(Math.PI / 180.0);
                            newX = currentX + distance * Mafi.MafiMath.Cos(finalRadians);
                            newY = currentY + distance * Mafi.MafiMath.Sin(finalRadians);
                            var alternativePoint = new System.Drawing.Point((int)Math.Round(newX), (int)Math.Round(newY));
                            interSectorIntersects = false;
                            for (int i = 0; i < currentPath.Count - 2; i++)
                            {
                                var p1 = currentPath[i];
                                var p2 = currentPath[i + 1];
                                if (DoSegmentsIntersect(currentLoc, alternativePoint, p1, p2))
                                {
                                    interSectorIntersects = true;
                                    break;
                                }
                            }

                            if (!interSectorIntersects)
                            {
                                newPoint = alternativePoint;
                                randomAngle = alternativeAngle;
                            }
                            else
                            {
                                continue; // Skip if intersects
                            }
                        }

                        // Every segment of each other sector's path is tested. A crossing leads to
                        // a try of the mirrored step, which replaces the candidate only if it
                        // clears that path. Home-to-seed links are not stored in any path, so they
                        // are not tested.
                        foreach (var otherSectorId in sectorPaths.Keys.ToList())
                        {
                            if (otherSectorId == sectorId) continue;
                            var otherPath = sectorPaths[otherSectorId];
                            interSectorIntersects = false;
                            for (int i = 0; i < otherPath.Count - 1; i++)
                            {
                                var p1 = otherPath[i];
                                var p2 = otherPath[i + 1];
                                if (DoSegmentsIntersect(currentLoc, newPoint, p1, p2))
                                {
                                    interSectorIntersects = true;
                                    break;
                                }
                            }

                            if (interSectorIntersects)
                            {
                                int alternativeAngle = (randomAngle + 180) % 360;
                                finalRadians = alternativeAngle * (float)(Math.PI / 180.0);
                                newX = currentX + distance * Mafi.MafiMath.Cos(finalRadians);
                                newY = currentY + distance * Mafi.MafiMath.Sin(finalRadians);
                                var alternativePoint = new System.Drawing.Point((int)Math.Round(newX), (int)Math.Round(newY));
                                interSectorIntersects = false;
                                for (int i = 0; i < otherPath.Count - 1; i++)
                                {
                                    var p1 = otherPath[i];
                                    var p2 = otherPath[i + 1];
                                    if (DoSegmentsIntersect(currentLoc, alternativePoint, p1, p2))
                                    {
                                        interSectorIntersects = true;
                                        break;
                                    }
                                }

                                if (!interSectorIntersects)
                                {
                                    newPoint = alternativePoint;
                                    randomAngle = alternativeAngle;
                                }
                            }
                        }

                        // Check minimum distance with flexibility
                        bool isDistanceValid = false;
                        // The step shrinks by 2% at a time, keeping its direction, until the point
                        // is at least MinPointDistance from every node or the length drops below
                        // 75% of it. Example: Min 200 allows shrinking to 150, and a step of 260
                        // is tried at 260, 254, 248, 243 and so on.
                        var minAllowedDistance = (int)(m_Config.MinPointDistance * MIN_DISTANCE_FLEXIBILITY_FACTOR);
                        while (distance >= minAllowedDistance)
                        {
                            if (IsPositionValid(newPoint.X, newPoint.Y, m_Config.MinPointDistance))
                            {
                                isDistanceValid = true;
                                break;
                            }
                            distance = (int)(distance * DISTANCE_ADJUSTMENT_FACTOR); // shrink by 2%
                            finalRadians = randomAngle * (float)(Math.PI / 180.0);
                            newX = currentX + distance * Mafi.MafiMath.Cos(finalRadians);
                            newY = currentY + distance * Mafi.MafiMath.Sin(finalRadians);
                            newPoint = new System.Drawing.Point((int)Math.Round(newX), (int)Math.Round(newY));
                        }

                        if (!isDistanceValid) continue;

                        // Create and add new node
                        var newSectorNode = new PointNode(newPoint.X, newPoint.Y, sectorId: sectorId, currentDepth, connections: new[] { current.Id });
                        int newCellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(newPoint.X, m_Config.MinPointDistance) : 0;
                        int newCellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(newPoint.Y, m_Config.MinPointDistance) : 0;
                        if (newCellX >= 0 && newCellX < m_Grid.GetLength(0) && newCellY >= 0 && newCellY < m_Grid.GetLength(1))
                        {
                            m_Grid[newCellX, newCellY] = m_Grid[newCellX, newCellY].AddPoint(newSectorNode);
                            m_PointsById[newSectorNode.Id] = newSectorNode;
                            nodes.Add(newSectorNode);

                            // current's replacement is built from the Connections captured before
                            // the attempt loop plus the new ID, then written to table, grid and
                            // list. IndexOf finds current because it is the value last added to
                            // the list for this sector.
                            var updatedConnections = new List<int>(currentConnections) { newSectorNode.Id };
                            var updatedCurrent = new PointNode(current.Location.X, current.Location.Y, current.SectorId, current.DepthLevel, updatedConnections.ToArray(), current.Id);
                            m_PointsById[current.Id] = updatedCurrent;
                            int currentCellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(current.Location.X, m_Config.MinPointDistance) : 0;
                            int currentCellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(current.Location.Y, m_Config.MinPointDistance) : 0;
                            if (currentCellX >= 0 && currentCellX < m_Grid.GetLength(0) && currentCellY >= 0 && currentCellY < m_Grid.GetLength(1))
                            {
                                m_Grid[currentCellX, currentCellY] = m_Grid[currentCellX, currentCellY].RemovePointById(current.Id).AddPoint(updatedCurrent);
                            }
                            nodes[nodes.IndexOf(current)] = updatedCurrent;

                            m_Connections.Add((Math.Min(current.Id + 1, newSectorNode.Id + 1), Math.Max(current.Id + 1, newSectorNode.Id + 1)));

                            // The path gains the new point for later crossing tests, and the new
                            // node becomes the sector's tip, so the next round extends from it.
                            sectorPaths[sectorId].Add(new System.Drawing.Point(newPoint.X, newPoint.Y));

                            // Update sector state
                            activeSectorNodes[sectorId] = newSectorNode;
                            sectorDepths[sectorId] = currentDepth;
                            madeProgress = true;
                            break;
                        }
                        else
                        {
                            Log.Error($"Failed to place backbone node for sector {sectorId} at ({newPoint.X}, {newPoint.Y}): Invalid cell ({newCellX}, {newCellY})");
                            // A bad cell ends this sector's turn without removing it, so it is
                            // tried again next round.
                            break;
                        }
                    }

                    // Leaving the shape, failing the deviation test or using all 50 attempts takes
                    // the sector out of later rounds; a sector that added a node before its 50th
                    // attempt stays.
                    if (sectorAttempt >= maxSectorAttempts || inBufferZone || shouldRemoveSector)
                    {
                        activeSectorNodes.Remove(sectorId);
                    }
                }
            }

            return nodes;
        }

        /// <summary>
        /// Places up to one seed per slice around Home, each linked to Home at depth 1, then
        /// spreads seeds that ended up closer than max(MinPointDistance, 50). Placement starts
        /// over, discarding seeds and links, whenever the map is expanded. The spacing phase pushes
        /// close pairs 10% farther from Home over up to 25 passes. Returns the list with Home at
        /// index 0 followed by the seeds.
        /// </summary>
        private List<PointNode> GenerateSeedNodes()
        {
            var nodes = new List<PointNode>();

            if (!m_PointsById.TryGetValue(0, out PointNode homeNode))
            {
                Log.Error("Home node with ID 0 not found; cannot generate seed nodes");
                return nodes;
            }
            nodes.Add(homeNode);
            // Starts from an empty grid; Home is written back into its bucket each time a seed is
            // linked to it.
            InitializeGrid();
            float homeX = homeNode.Location.X;
            float homeY = homeNode.Location.Y;
            bool mapExpanded;
            do
            {
                mapExpanded = false;
                // Clean up nodes and m_PointsById when map is expanded
                foreach (var node in nodes.ToList())
                {
                    // Each pass starts over: seeds from an earlier pass leave grid, table and
                    // list, and m_Connections is emptied below.
                    if (node.Id != 0) // Skip home node
                    {
                        int cellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(node.Location.X, m_Config.MinPointDistance) : 0;
                        int cellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(node.Location.Y, m_Config.MinPointDistance) : 0;
                        if (cellX >= 0 && cellX < m_Grid.GetLength(0) && cellY >= 0 && cellY < m_Grid.GetLength(1))
                        {
                            m_Grid[cellX, cellY] = m_Grid[cellX, cellY].RemovePointById(node.Id);
                        }
                        m_PointsById.Remove(node.Id);
                        nodes.Remove(node);
                    }
                }
                // Update home node after map expansion
                var updatedHomeNode = new PointNode(
                    homeX, homeY, homeNode.SectorId, homeNode.DepthLevel, null, homeNode.Id);
                // Home is rebuilt at homeX and homeY, which follow any move ExpandMap made, with
                // null given in place of the previous pass's link array.
                m_PointsById[0] = updatedHomeNode;
                nodes[0] = updatedHomeNode;
                m_Connections.Clear();

                // Seeds are drawn between MinPointDistance and MaxPointDistance from Home.
                // maxReach is half the map diagonal, e.g. 2500 for 4000×3000, and bounds the
                // outward search.
                float minRadius = Math.Min(m_Config.MinPointDistance, m_Config.MaxPointDistance);
                float maxRadius = m_Config.MaxPointDistance;
                float maxReach = MafiMath.Sqrt((m_Config.MapGridSizeX * m_Config.MapGridSizeX + m_Config.MapGridSizeY * m_Config.MapGridSizeY) / 4f);
                for (int i = 0; i < m_Sectors.Count; i++)
                {
                    var sector = m_Sectors[i];
                    var sectorId = sector.sectorId;
                    var minAngle = sector.minAngle;
                    var maxAngle = sector.maxAngle;
                    // Each slice is inset by 5° on both sides, so 30–120 becomes 35–115, keeping
                    // seeds of neighbouring sectors off the shared borders.
                    float bufferedMinAngle = (minAngle + 5) % 360;
                    float bufferedMaxAngle = (maxAngle - 5) % 360;
                    bool bufferedIsWrapped = maxAngle < minAngle;
                    // If the inset erases a plain slice, the full slice is used instead.
                    if (!bufferedIsWrapped && bufferedMaxAngle <= bufferedMinAngle)
                    {
                        Log.Info($"Buffered angle range for sector {sectorId} is invalid: [{bufferedMinAngle:F1}°, {bufferedMaxAngle:F1}°]; using full range");
                        bufferedMinAngle = minAngle;
                        bufferedMaxAngle = maxAngle;
                        bufferedIsWrapped = maxAngle < minAngle;
                    }
                    bool seedPlaced = false;
                    int attempt = 0;
                    const int maxAttempts = 50;
                    while (!seedPlaced && attempt < maxAttempts)
                    {
                        attempt++;
                        float seedAngle;
                        if (bufferedIsWrapped)
                        {
                            // Wrapped ranges are sampled as two joined segments. For 305–25,
                            // segment1 is 55 and the total is 80; a draw of 20 gives 325°, and a
                            // draw of 60 gives 5°.
                            float segment1 = 360 - bufferedMinAngle;
                            float segment2 = segment1 + bufferedMaxAngle;
                            float positionInSegments = (float)m_Random.NextDouble() * segment2;
                            seedAngle = positionInSegments < segment1 ? bufferedMinAngle + positionInSegments : positionInSegments - segment1;
                            seedAngle = seedAngle % 360;
                        }
                        else
                        {
                            seedAngle = bufferedMinAngle + (float)m_Random.NextDouble() * (bufferedMaxAngle - bufferedMinAngle);
                        }
                        // NextDouble lies in [0, 1), so the radius falls in [minRadius,
                        // maxRadius).
                        float currentRadius = minRadius + (float)m_Random.NextDouble() * (maxRadius - minRadius);
                        float originalRadius = currentRadius;
                        float radians = seedAngle * (float)(Math.PI / 180.0);
                        float newX = homeX + currentRadius * MafiMath.Cos(radians);
                        float newY = homeY + currentRadius * MafiMath.Sin(radians);
                        var newPoint = new System.Drawing.Point(Mafi.MafiMath.RoundToInt(newX), Mafi.MafiMath.RoundToInt(newY));
                        bool inMapBounds = IsPointInShape(newPoint, out bool inBuffer);
                        bool atGridEdge = inBuffer;
                        // Any rejection sets inBuffer, so a first point outside the shape grows
                        // the map, unless both sides are already at 12500, and ends this sector's
                        // attempts. mapExpanded then makes the outer loop start over once this
                        // pass over the sectors ends.
                        if (atGridEdge)
                        {
                            if (m_Config.MapGridSizeX >= MAX_MAP_SIZE && m_Config.MapGridSizeY >= MAX_MAP_SIZE)
                            {
                                Log.Warning($"Cannot place seed node for sector {sectorId}: Position ({newPoint.X}, {newPoint.Y}) in buffer zone, and map is already at maximum size ({MAX_MAP_SIZE}x{MAX_MAP_SIZE})");
                                break;
                            }
                            ExpandMap();
                            InitializeGrid();
                            mapExpanded = true;
                            // Update home coordinates
                            homeX = m_PointsById[0].Location.X;
                            homeY = m_PointsById[0].Location.Y;
                            break;
                        }
                        bool newPositionValid = false;
                        float minSearchRadius = 1f;
                        // First the search moves inward along the same direction in 2% steps down
                        // to a radius of 1, then outward from the first radius in steps of about
                        // 2.04% up to maxReach. Both searches require the point to be in shape and
                        // at least max(MinPointDistance, 50) from every node.
                        while (!newPositionValid && currentRadius >= minSearchRadius)
                        {
                            if (IsPointInShape(newPoint, out inBuffer) && IsPositionValid(newPoint.X, newPoint.Y, m_Config.MinPointDistance, -1, true))
                            {
                                newPositionValid = true;
                                break;
                            }
                            currentRadius *= DISTANCE_ADJUSTMENT_FACTOR;
                            newX = homeX + currentRadius * MafiMath.Cos(radians);
                            newY = homeY + currentRadius * MafiMath.Sin(radians);
                            newPoint = new System.Drawing.Point(Mafi.MafiMath.RoundToInt(newX), Mafi.MafiMath.RoundToInt(newY));
                        }
                        if (!newPositionValid)
                        {
                            currentRadius = originalRadius;
                            while (!newPositionValid && currentRadius <= maxReach)
                            {
                                newX = homeX + currentRadius * MafiMath.Cos(radians);
                                newY = homeY + currentRadius * MafiMath.Sin(radians);
                                newPoint = new System.Drawing.Point(Mafi.MafiMath.RoundToInt(newX), Mafi.MafiMath.RoundToInt(newY));
                                if (IsPointInShape(newPoint, out inBuffer) && IsPositionValid(newPoint.X, newPoint.Y, m_Config.MinPointDistance, -1, true))
                                {
                                    newPositionValid = true;
                                    break;
                                }
                                currentRadius /= DISTANCE_ADJUSTMENT_FACTOR;
                            }
                        }
                        if (newPositionValid)
                        {
                            // Create and add new node
                            var newSectorNode = new PointNode(newPoint.X, newPoint.Y, sectorId: sectorId, depthLevel: 1, connections: new[] { homeNode.Id });
                            int cellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(newPoint.X, m_Config.MinPointDistance) : 0;
                            int cellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(newPoint.Y, m_Config.MinPointDistance) : 0;
                            if (cellX >= 0 && cellX < m_Grid.GetLength(0) && cellY >= 0 && cellY < m_Grid.GetLength(1))
                            {
                                m_Grid[cellX, cellY] = m_Grid[cellX, cellY].AddPoint(newSectorNode);
                                m_PointsById[newSectorNode.Id] = newSectorNode;
                                nodes.Add(newSectorNode);
                                // Update home node to include new connection
                                var homeWithConnection = m_PointsById[0].AddConnection(newSectorNode.Id);
                                // Home's replacement with the new link goes to table, grid and
                                // list. In m_Connections Home appears as 1, its ID 0 plus one.
                                m_PointsById[0] = homeWithConnection;
                                int homeCellX = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(homeX, (float)m_Config.MinPointDistance) : 0;
                                int homeCellY = m_Config.MinPointDistance != 0 ? Mafi.MafiMath.FloorDiv(homeY, (float)m_Config.MinPointDistance) : 0;
                                if (homeCellX >= 0 && homeCellX < m_Grid.GetLength(0) && homeCellY >= 0 && homeCellY < m_Grid.GetLength(1))
                                {
                                    m_Grid[homeCellX, homeCellY] = m_Grid[homeCellX, homeCellY].RemovePointById(0).AddPoint(homeWithConnection);
                                }
                                nodes[0] = homeWithConnection;
                                // Add to connections
                                int node1Id = 1;
                                int node2Id = newSectorNode.Id + 1;
                                m_Connections.Add((Math.Min(node1Id, node2Id), Math.Max(node1Id, node2Id)));
                                seedPlaced = true;
                            }
                            else
                            {
                                Log.Error($"Failed to place seed node for sector {sectorId} at ({newPoint.X}, {newPoint.Y}): Invalid cell ({cellX}, {cellY})");
                                break;
                            }
                        }
                        // After a failure the inset grows by 15° per side, and once the range
                        // collapses it goes back to the full slice.
                        if (!seedPlaced)
                        {
                            // Narrow the buffered angular range
                            bufferedMinAngle += ANGLE_ADJUSTMENT_STEP;
                            bufferedMaxAngle -= ANGLE_ADJUSTMENT_STEP;
                            if (bufferedMaxAngle <= bufferedMinAngle)
                            {
                                // Reset to base range as fallback
                                bufferedMinAngle = minAngle;
                                bufferedMaxAngle = maxAngle;
                            }
                        }
                    }
                    // After 50 failed attempts an expansion is forced and placement restarts; at
                    // full size the warning is logged and the remaining sectors get no seed.
                    if (!seedPlaced && !mapExpanded)
                    {
                        // Force map expansion
                        if (m_Config.MapGridSizeX >= MAX_MAP_SIZE && m_Config.MapGridSizeY >= MAX_MAP_SIZE)
                        {
                            Log.Warning($"Cannot place seed node for sector {sectorId}: Map is already at maximum size ({MAX_MAP_SIZE}x{MAX_MAP_SIZE})");
                            break;
                        }
                        ExpandMap();
                        InitializeGrid();
                        mapExpanded = true;
                        // Update home coordinates
                        homeX = m_PointsById[0].Location.X;
                        homeY = m_PointsById[0].Location.Y;
                        break; // Restart seed placement with expanded map
                    }
                }
            } while (mapExpanded);

            // The spacing phase runs until a pass moves nothing, 25 passes have run, or an
            // expansion has happened.
            int adjustments = 0;
            bool adjustmentsMade;
            do
            {
                adjustmentsMade = false;
                adjustments++;
                var pairsToAdjust = new List<(PointNode, PointNode, float)>();
                // Uses the larger of MinPointDistance and 50, matching the seed-mode check in
                // IsPositionValid.
                float minDistance = Math.Max(m_Config.MinPointDistance, HARD_MIN_POINT_DISTANCE);

                // Collect all node pairs with distance < minDistance
                for (int i = 0; i < nodes.Count; i++)
                {
                    for (int j = i + 1; j < nodes.Count; j++)
                    {
                        var node1 = nodes[i];
                        var node2 = nodes[j];
                        float dx = node1.Location.X - node2.Location.X;
                        float dy = node1.Location.Y - node2.Location.Y;
                        float distance = MafiMath.Sqrt(dx * dx + dy * dy);
                        if (distance < minDistance)
                        {
                            pairsToAdjust.Add((node1, node2, distance));
                        }
                    }
                }

                // Sort pairs by distance (closest first)
                pairsToAdjust.Sort((a, b) => a.Item3.CompareTo(b.Item3));

                // Pairs are handled closest first, each as a snapshot taken at the start of the
                // pass.
                foreach (var (node1, node2, distance) in pairsToAdjust)
                {
                    // Compute angles from home to each node
                    float dx1 = node1.Location.X - homeX;
                    float dy1 = node1.Location.Y - homeY;
                    float angle1 = MafiMath.Atan2(dy1.ToFix32(), dx1.ToFix32()).Degrees.ToFloat();
                    angle1 = MafiMath.Modulo(angle1 + 360, 360);
                    float dx2 = node2.Location.X - homeX;
                    float dy2 = node2.Location.Y - homeY;
                    float angle2 = MafiMath.Atan2(dy2.ToFix32(), dx2.ToFix32()).Degrees.ToFloat();
                    angle2 = MafiMath.Modulo(angle2 + 360, 360);

                    int sector1 = node1.SectorId;
                    int sector2 = node2.SectorId;

                    // Skip pairs involving the home node
                    if (sector1 == 0 || sector2 == 0) continue;

                    // Compute distances from home
                    float dist1 = MafiMath.Sqrt(dx1 * dx1 + dy1 * dy1);
                    float dist2 = MafiMath.Sqrt(dx2 * dx2 + dy2 * dy2);

                    // Push both nodes outward along their current angles
                    float adjustmentDistance1 = dist1 * 1.1f; // Increase distance by 10% to push away
                    float adjustmentDistance2 = dist2 * 1.1f;
                    float maxReach = MafiMath.Sqrt((m_Config.MapGridSizeX * m_Config.MapGridSizeX + m_Config.MapGridSizeY * m_Config.MapGridSizeY) / 4f);
                    // Example: a seed 300 from Home would move to 330, but never beyond maxReach.
                    adjustmentDistance1 = Math.Min(adjustmentDistance1, maxReach);
                    adjustmentDistance2 = Math.Min(adjustmentDistance2, maxReach);

                    // Try to push node1 outward
                    float newX1 = homeX + adjustmentDistance1 * MafiMath.Cos(angle1 * (float)(Math.PI / 180.0));
                    float newY1 = homeY + adjustmentDistance1 * MafiMath.Sin(angle1 * (float)(Math.PI / 180.0));
                    var newPoint1 = new System.Drawing.Point(Mafi.MafiMath.RoundToInt(newX1), Mafi.MafiMath.RoundToInt(newY1));

                    // Try to push node2 outward
                    float newX2 = homeX + adjustmentDistance2 * MafiMath.Cos(angle2 * (float)(Math.PI / 180.0));
                    float newY2 = homeY + adjustmentDistance2 * MafiMath.Sin(angle2 * (float)(Math.PI / 180.0));
                    var newPoint2 = new System.Drawing.Point(Mafi.MafiMath.RoundToInt(newX2), Mafi.MafiMath.RoundToInt(newY2));

                    // Check if new positions are valid without modifying m_PointsById yet
                    bool isNode1PositionValid = IsPointInShape(newPoint1, out bool inBuffer) && IsPositionValid(newPoint1.X, newPoint1.Y, m_Config.MinPointDistance, node1.Id, true);
                    // Each target is checked against all nodes except the node itself, with its
                    // partner still at the old place. A pair moves only if both targets pass;
                    // otherwise both stay and may be tried again next pass.
                    bool isNode2PositionValid = IsPointInShape(newPoint2, out inBuffer) && IsPositionValid(newPoint2.X, newPoint2.Y, m_Config.MinPointDistance, node2.Id, true);

                    bool atEdgeOfGrid = inBuffer;
                    if (atEdgeOfGrid)
                    {
                        if (m_Config.MapGridSizeX >= MAX_MAP_SIZE && m_Config.MapGridSizeY >= MAX_MAP_SIZE)
                        {
                            Log.Warning($"Cannot adjust seed nodes for sector {sector1} and {sector2}: New positions in buffer zone, and map is already at maximum size ({MAX_MAP_SIZE}x{MAX_MAP_SIZE})");
                            break;
                        }
                        // After an expansion every node is shifted by Home's move, so the layout
                        // keeps its shape around Home, and all nodes go back into the new grid.
                        // mapExpanded then ends the spacing phase.
                        ExpandMap();
                        InitializeGrid();
                        mapExpanded = true;
                        // The seeds move with Home and go back into the emptied grid.
                        int shiftX = m_PointsById[0].Location.X - (int)homeX, shiftY = m_PointsById[0].Location.Y - (int)homeY;
                        nodes = nodes.Select(n => n.Id == 0 ? m_PointsById[0] : n.WithNewLocation(n.Location.X + shiftX, n.Location.Y + shiftY)).ToList();
                        foreach (var n in nodes)
                        {
                            m_PointsById[n.Id] = n;
                            int cx = MafiMath.FloorDiv(n.Location.X, m_Config.MinPointDistance), cy = MafiMath.FloorDiv(n.Location.Y, m_Config.MinPointDistance);
                            m_Grid[cx, cy] = m_Grid[cx, cy].AddPoint(n);
                        }
                        // Update home coordinates
                        homeX = m_PointsById[0].Location.X;
                        homeY = m_PointsById[0].Location.Y;
                        break;
                    }

                    // Only perform adjustments if both new positions are valid
                    if (isNode1PositionValid && isNode2PositionValid)
                    {
                        // Update grid: Remove old node positions
                        int oldCellX1 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(node1.Location.X, m_Config.MinPointDistance) : 0;
                        int oldCellY1 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(node1.Location.Y, m_Config.MinPointDistance) : 0;
                        if (oldCellX1 >= 0 && oldCellX1 < m_Grid.GetLength(0) && oldCellY1 >= 0 && oldCellY1 < m_Grid.GetLength(1))
                        {
                            m_Grid[oldCellX1, oldCellY1] = m_Grid[oldCellX1, oldCellY1].RemovePointById(node1.Id);
                        }
                        int oldCellX2 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(node2.Location.X, m_Config.MinPointDistance) : 0;
                        int oldCellY2 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(node2.Location.Y, m_Config.MinPointDistance) : 0;
                        if (oldCellX2 >= 0 && oldCellX2 < m_Grid.GetLength(0) && oldCellY2 >= 0 && oldCellY2 < m_Grid.GetLength(1))
                        {
                            m_Grid[oldCellX2, oldCellY2] = m_Grid[oldCellX2, oldCellY2].RemovePointById(node2.Id);
                        }

                        // Create new nodes with updated positions
                        var newNode1 = new PointNode(newPoint1.X, newPoint1.Y, node1.SectorId, node1.DepthLevel, node1.Connections, node1.Id);
                        var newNode2 = new PointNode(newPoint2.X, newPoint2.Y, node2.SectorId, node2.DepthLevel, node2.Connections, node2.Id);

                        // Update grid with new node positions
                        int newCellX1 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(newPoint1.X, m_Config.MinPointDistance) : 0;
                        int newCellY1 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(newPoint1.Y, m_Config.MinPointDistance) : 0;
                        if (newCellX1 >= 0 && newCellX1 < m_Grid.GetLength(0) && newCellY1 >= 0 && newCellY1 < m_Grid.GetLength(1))
                        {
                            m_Grid[newCellX1, newCellY1] = m_Grid[newCellX1, newCellY1].AddPoint(newNode1);
                        }
                        int newCellX2 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(newPoint2.X, m_Config.MinPointDistance) : 0;
                        int newCellY2 = m_Config.MinPointDistance != 0 ? MafiMath.FloorDiv(newPoint2.Y, m_Config.MinPointDistance) : 0;
                        if (newCellX2 >= 0 && newCellX2 < m_Grid.GetLength(0) && newCellY2 >= 0 && newCellY2 < m_Grid.GetLength(1))
                        {
                            m_Grid[newCellX2, newCellY2] = m_Grid[newCellX2, newCellY2].AddPoint(newNode2);
                        }

                        // Update nodes and Dictionary
                        m_PointsById[node1.Id] = newNode1;
                        m_PointsById[node2.Id] = newNode2;
                        nodes[nodes.IndexOf(node1)] = newNode1;
                        nodes[nodes.IndexOf(node2)] = newNode2;
                        adjustmentsMade = true;
                    }
                }
                if (adjustmentsMade) Log.Debug("Map generation made some slight adjustments to seed nodes");
            } while (adjustmentsMade && adjustments < MAX_ADJUSTMENT_ATTEMPTS && !mapExpanded);

            if (adjustments >= MAX_ADJUSTMENT_ATTEMPTS)
            {
                Log.Warning($"Reached maximum adjustment attempts ({MAX_ADJUSTMENT_ATTEMPTS}); some nodes may be closer than MinPointDistance {Math.Max(m_Config.MinPointDistance, HARD_MIN_POINT_DISTANCE):F2}");
            }

            return nodes;
        }
    }
}
