/*
 * Adds input and output ports to a machine prototype that has not been initialized yet, by
 * rebuilding its layout. AddInputPort and AddOutputPort both funnel into AddPort. AddPort reads
 * the prototype's private Layout through reflection helpers and picks a free letter with
 * GetNextAvailablePortName. It then either takes the caller's position or asks
 * FindAvailablePortPosition to search the layout's border, and GetPortDirection turns the chosen
 * edge into an outward facing. A new EntityLayout with the port appended is written back, and the
 * InputPorts and OutputPorts lists are re-derived from it so all three stay consistent.
 */
using Mafi;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Ports.Io;
using Mafi.Collections.ImmutableCollections;
using System;
using System.Linq;
using Mafi.Collections;
using System.Collections.Generic;

namespace COIExtended.Core
{
    internal static class MachineProtoExtensions
    {
        /// <summary>
        /// Names the layout edge a port sits on; it is used to pick a default facing through
        /// GetPortDirection.
        /// </summary>
        private enum PortPlacement
        {
            Left,
            Right,
            Top,
            Bottom
        }

        /// <summary>
        /// Both public methods return the same proto, so calls chain, e.g.
        /// proto.AddInputPort(shape).AddOutputPort(shape).
        /// </summary>
        public static MachineProto AddInputPort(
            this MachineProto proto,
            IoPortShapeProto portShape,
            RelTile3i? position = null,
            Direction90? direction = null)
        {
            return proto.AddPort(IoPortType.Input, portShape, position, direction);
        }

        public static MachineProto AddOutputPort(
            this MachineProto proto,
            IoPortShapeProto portShape,
            RelTile3i? position = null,
            Direction90? direction = null)
        {
            return proto.AddPort(IoPortType.Output, portShape, position, direction);
        }

        private static MachineProto AddPort(
            this MachineProto proto,
            IoPortType portType,
            IoPortShapeProto portShape,
            RelTile3i? position,
            Direction90? direction)
        {
            // This check runs first, so an initialized proto is refused before any reflection or
            // layout work happens.
            if (proto.IsInitialized)
            {
                throw new InvalidOperationException($"Cannot modify proto {proto.Id} - it has already been initialized");
            }

            // Get the current layout from the prototype - search type hierarchy
            EntityLayout existingLayout;
            try
            {
                // The layout is a private member found by searching up the type hierarchy. Any
                // failure is rethrown as an InvalidOperationException with the original as the
                // inner exception.
                existingLayout = proto.UniversalGetPrivatePropertyDeep<EntityLayout>("Layout");
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(
                    $"Could not access Layout field on {proto.GetType().Name}. " +
                    "Searched type hierarchy but field was not found.", ex);
            }

            Log.Info($"[AddPort] Machine {proto.Id}: Adding {portType} port");
            Log.Info($"  Current layout size: {existingLayout.LayoutSize}");
            Log.Info($"  Current ports count: {existingLayout.Ports.Length}");
            Log.Info($"  Port shape: {portShape.Id} (ProductType: {portShape.AllowedProductType})");

            // Determine the port name (inputs from 'A' upward, outputs from 'Z' downward)
            char portName = GetNextAvailablePortName(existingLayout, portType);

            // Determine the position and direction
            RelTile3i portPosition;
            PortPlacement placement;
            Direction90 portDirection;

            // With an explicit position no search and no occupancy check is made. Placement is set
            // to Left only so the variable is assigned, and the facing defaults to MinusX unless a
            // direction is given.
            if (position.HasValue)
            {
                // User specified custom position
                portPosition = position.Value;
                placement = PortPlacement.Left; // Placement doesn't matter for custom positions
                portDirection = direction ?? Direction90.MinusX;
                Log.Info($"  Using custom position: {portPosition}");
                if (direction.HasValue)
                {
                    Log.Info($"  Using custom direction: {portDirection}");
                }
            }
            else
            {
                // Find an available position automatically
                portPosition = FindAvailablePortPosition(existingLayout, portType, out placement);
                // A caller's direction still overrides the edge-derived facing; e.g. an output
                // placed on the right edge faces PlusX unless a direction is supplied.
                portDirection = direction ?? GetPortDirection(placement);
            }

            Log.Info($"  New port name: {portName}");
            Log.Info($"  New port position: {portPosition}");
            Log.Info($"  New port direction: {portDirection}");
            Log.Info($"  Placement edge: {placement}");

            // Create the new port template
            var portTemplate = new IoPortTemplate(
                new PortSpec(
                    portName,
                    portType,
                    portShape,
                    existingLayout.LayoutParams.PortsCanOnlyConnectToTransports
                ),
                portPosition,
                portDirection
            );

            // Create a new array of ports with the added port
            var currentPorts = existingLayout.Ports;
            // Existing ports are copied in their current order and the new one is appended last,
            // so earlier ports keep their indices. The new port's PortSpec inherits the layout's
            // PortsCanOnlyConnectToTransports setting.
            var newPortsList = new Lyst<IoPortTemplate>();
            for (int i = 0; i < currentPorts.Length; i++)
            {
                newPortsList.Add(currentPorts[i]);
            }
            newPortsList.Add(portTemplate);
            var newPortsArray = newPortsList.ToImmutableArray();

            // Create a new EntityLayout with the updated ports
            EntityLayout newLayout;
            try
            {
                // Every other part of the old layout is passed through unchanged; only the port
                // array differs.
                newLayout = new EntityLayout(
                    existingLayout.SourceLayoutStr,
                    existingLayout.LayoutTiles,
                    existingLayout.TerrainVertices,
                    newPortsArray,
                    existingLayout.LayoutParams,
                    existingLayout.CollapseVerticesThreshold,
                    existingLayout.OriginTile
                );
                // Set the Layout on the prototype, searching the type hierarchy if needed
                proto.UniversalSetPrivateProperty("Layout", newLayout);
                
                // Now that we've set the Layout field, update the derived InputPorts and OutputPorts properties
                ImmutableArray<IoPortTemplate> updatedInputPorts = newLayout.Ports
                    .Where(pt => pt.Type == IoPortType.Input)
                    .ToImmutableArray();
                ImmutableArray<IoPortTemplate> updatedOutputPorts = newLayout.Ports
                    .Where(pt => pt.Type == IoPortType.Output)
                    .ToImmutableArray();
                
                // Layout is written before these two, and both lists are filtered from newLayout
                // in layout order, so all three private members agree once both setters have run.
                proto.UniversalSetPrivateProperty("InputPorts", updatedInputPorts);
                proto.UniversalSetPrivateProperty("OutputPorts", updatedOutputPorts);
                
                Log.Info($"  Successfully added port. New port counts - Input: {updatedInputPorts.Length}, Output: {updatedOutputPorts.Length}");
            }
            catch (Exception ex)
            {
                // Any failure while building or assigning is logged, then rethrown as an
                // InvalidOperationException carrying the inner exception.
                Log.Error($"[AddPort] Failed to create or set new layout: {ex.Message}");
                throw new InvalidOperationException(
                    $"Could not create new EntityLayout or set properties on {proto.GetType().Name}. " +
                    "Error: " + ex.Message, ex);
            }

            return proto;
        }

        /// <summary>
        /// Searches the primary edge in three passes, then the secondary edge in three passes,
        /// returning the first free tile and reporting the edge through placement; it throws when
        /// both edges are full. A position counts as taken only when an existing port has the same
        /// X and Y. Z is ignored, and every returned tile has Z = 0.
        /// </summary>
        private static RelTile3i FindAvailablePortPosition(
            EntityLayout layout,
            IoPortType portType,
            out PortPlacement placement)
        {
            // We'll try the primary side first (left for inputs, right for outputs),
            // then the secondary side (top for inputs, bottom for outputs)
            
            int primaryX;
            
            // Inputs use column X = 0 and outputs use column X = LayoutSize.X - 1; for a layout 4
            // wide, outputs search X = 3.
            if (portType == IoPortType.Input)
            {
                // Input ports go on the left side, spread vertically
                primaryX = 0;
                placement = PortPlacement.Left;
            }
            else // Output
            {
                // Output ports go on the right side, spread vertically
                primaryX = layout.LayoutSize.X - 1;
                placement = PortPlacement.Right;
            }

            Log.Info($"  [FindPosition] Looking for position on {portType} side (X={primaryX})");

            // Get existing port positions
            var occupiedPositions = new HashSet<(int, int)>();
            // Occupancy comes only from existing ports' X and Y; building tiles do not block a
            // position.
            foreach (var port in layout.Ports)
            {
                occupiedPositions.Add((port.RelativePosition.X, port.RelativePosition.Y));
            }

            // Build a map of all tile positions (not just ports) to check which positions have tiles
            var tilePositions = new HashSet<int>(); // Just store Y coordinates for primary X
            var tileMap = new Dictionary<(int, int), LayoutTile>();
            // tilePositions collects the Y values of building tiles in the primary column; those
            // rows are tried first.
            foreach (var tile in layout.LayoutTiles)
            {
                tileMap[(tile.Coord.X, tile.Coord.Y)] = tile;
                if (tile.Coord.X == primaryX)
                {
                    tilePositions.Add(tile.Coord.Y);
                }
            }

            Log.Info($"  [FindPosition] Building tiles at X={primaryX}: Y positions {string.Join(", ", tilePositions.OrderBy(y => y))}");
            Log.Info($"  [FindPosition] Occupied port positions: {string.Join(", ", occupiedPositions.Select(p => $"({p.Item1},{p.Item2})").OrderBy(s => s))}");

            // Try positions in order: at building tiles first, then next to them, then the whole column
            
            // First try: positions that directly correspond to building tiles
            foreach (int y in tilePositions.OrderBy(y => y))
            {
                // Example: building tiles at (0,0), (0,1) and (0,2) with an input port at (0,0)
                // give y = 0 as taken, then y = 1 as free. The method returns (0,1,0) with
                // placement Left.
                if (!occupiedPositions.Contains((primaryX, y)))
                {
                    Log.Info($"  [FindPosition] Found available position at building tile (primary side): ({primaryX}, {y}, 0)");
                    return new RelTile3i(primaryX, y, 0);
                }
            }

            // Second try: positions directly adjacent to building tiles (one unit away)
            Log.Info($"  [FindPosition] No free positions at building tiles on primary side, checking adjacent positions...");
            // For each tile row in ascending order, the row above (y + 1) is tried before the row
            // below (y - 1), both kept within 0..LayoutSize.Y - 1. Example: in a layout 3 tall
            // with tiles and ports at Y = 0 and 1, y = 0 checks y = 1 (taken), then y = 1 checks y
            // = 2 and returns it.
            foreach (int y in tilePositions.OrderBy(y => y))
            {
                // Try one position away from the building (toward open space)
                if (y + 1 < layout.LayoutSize.Y && !occupiedPositions.Contains((primaryX, y + 1)))
                {
                    Log.Info($"  [FindPosition] Found available position adjacent to building (primary side): ({primaryX}, {y + 1}, 0)");
                    return new RelTile3i(primaryX, y + 1, 0);
                }
                if (y - 1 >= 0 && !occupiedPositions.Contains((primaryX, y - 1)))
                {
                    Log.Info($"  [FindPosition] Found available position adjacent to building (primary side): ({primaryX}, {y - 1}, 0)");
                    return new RelTile3i(primaryX, y - 1, 0);
                }
            }

            // Third try: scan entire primary border (as last resort on primary side)
            Log.Info($"  [FindPosition] No adjacent positions available on primary side, scanning entire primary column...");
            // The final primary pass walks every row of the column from Y = 0 upward, so rows with
            // no building tile on that edge are reached here.
            for (int y = 0; y < layout.LayoutSize.Y; y++)
            {
                if (!occupiedPositions.Contains((primaryX, y)))
                {
                    Log.Info($"  [FindPosition] Found available position in primary column scan: ({primaryX}, {y}, 0)");
                    return new RelTile3i(primaryX, y, 0);
                }
            }

            // Primary side is full, try secondary side
            PortPlacement secondaryPlacement;
            // Placement is switched to the secondary edge before that edge is searched. If the
            // search fails the method throws, so the value is not used in that case.
            if (portType == IoPortType.Input)
            {
                // Primary is Left (Input), secondary is Top
                Log.Info($"  [FindPosition] Primary side full. Attempting secondary placement on TOP edge...");
                // Inputs fall back to the top row, Y = LayoutSize.Y - 1, whose outward facing is
                // PlusY.
                int secondaryY = layout.LayoutSize.Y - 1;
                secondaryPlacement = PortPlacement.Top;
                placement = secondaryPlacement;
                Log.Info($"  [FindPosition] Checking secondary placement at Y={secondaryY}");

                // This set collects the building-tile coordinates in the top row; whether a spot
                // is free is still decided by occupiedPositions.
                var occupiedTopPositions = new HashSet<(int, int)>();
                
                // Get building tiles in secondary row
                var tileTopPositions = new Dictionary<(int, int), LayoutTile>();
                foreach (var tile in layout.LayoutTiles)
                {
                    tileTopPositions[(tile.Coord.X, tile.Coord.Y)] = tile;
                    if (tile.Coord.Y == secondaryY)
                    {
                        occupiedTopPositions.Add((tile.Coord.X, tile.Coord.Y));
                    }
                }
                
                Log.Info($"  [FindPosition] Building tiles at Y={secondaryY}: X positions {string.Join(", ", occupiedTopPositions.Select(p => p.Item1).OrderBy(x => x))}");
                
                // Try positions directly at building tiles in secondary row
                foreach (int x in occupiedTopPositions.Select(p => p.Item1).OrderBy(x => x))
                {
                    // The secondary passes mirror the primary ones along X. They try tile columns
                    // in ascending order, then x + 1 before x - 1 within 0..LayoutSize.X - 1, then
                    // the whole row.
                    if (!occupiedPositions.Contains((x, secondaryY)))
                    {
                        Log.Info($"  [FindPosition] Found available position at building tile (secondary side): ({x}, {secondaryY}, 0)");
                        return new RelTile3i(x, secondaryY, 0);
                    }
                }
                
                // Try adjacent positions to building tiles in secondary row
                Log.Info($"  [FindPosition] No free positions at building tiles on secondary side, checking adjacent positions...");
                foreach (int x in occupiedTopPositions.Select(p => p.Item1).OrderBy(x => x))
                {
                    if (x + 1 < layout.LayoutSize.X && !occupiedPositions.Contains((x + 1, secondaryY)))
                    {
                        Log.Info($"  [FindPosition] Found available position adjacent to building (secondary side): ({x + 1}, {secondaryY}, 0)");
                        return new RelTile3i(x + 1, secondaryY, 0);
                    }
                    if (x - 1 >= 0 && !occupiedPositions.Contains((x - 1, secondaryY)))
                    {
                        Log.Info($"  [FindPosition] Found available position adjacent to building (secondary side): ({x - 1}, {secondaryY}, 0)");
                        return new RelTile3i(x - 1, secondaryY, 0);
                    }
                }

                // Try entire secondary row as last resort
                Log.Info($"  [FindPosition] No adjacent positions available on secondary side, scanning entire secondary row...");
                for (int x = 0; x < layout.LayoutSize.X; x++)
                {
                    if (!occupiedPositions.Contains((x, secondaryY)))
                    {
                        Log.Info($"  [FindPosition] Found available position in secondary row scan: ({x}, {secondaryY}, 0)");
                        return new RelTile3i(x, secondaryY, 0);
                    }
                }
            }
            else // Output primary (Right), secondary (Bottom)
            {
                Log.Info($"  [FindPosition] Primary side full. Attempting secondary placement on BOTTOM edge...");
                // Outputs fall back to the bottom row, Y = 0, whose outward facing is MinusY.
                int secondaryY = 0;
                secondaryPlacement = PortPlacement.Bottom;
                placement = secondaryPlacement;
                Log.Info($"  [FindPosition] Checking secondary placement at Y={secondaryY}");

                // Collects the building-tile coordinates in row Y = 0; free spots are still judged
                // against occupiedPositions.
                var occupiedBottomPositions = new HashSet<(int, int)>();
                
                // Get building tiles in secondary row
                var tileBottomPositions = new Dictionary<(int, int), LayoutTile>();
                foreach (var tile in layout.LayoutTiles)
                {
                    tileBottomPositions[(tile.Coord.X, tile.Coord.Y)] = tile;
                    if (tile.Coord.Y == secondaryY)
                    {
                        occupiedBottomPositions.Add((tile.Coord.X, tile.Coord.Y));
                    }
                }
                
                Log.Info($"  [FindPosition] Building tiles at Y={secondaryY}: X positions {string.Join(", ", occupiedBottomPositions.Select(p => p.Item1).OrderBy(x => x))}");
                
                // Try positions directly at building tiles in secondary row
                foreach (int x in occupiedBottomPositions.Select(p => p.Item1).OrderBy(x => x))
                {
                    if (!occupiedPositions.Contains((x, secondaryY)))
                    {
                        Log.Info($"  [FindPosition] Found available position at building tile (secondary side): ({x}, {secondaryY}, 0)");
                        return new RelTile3i(x, secondaryY, 0);
                    }
                }
                
                // Try adjacent positions to building tiles in secondary row
                Log.Info($"  [FindPosition] No free positions at building tiles on secondary side, checking adjacent positions...");
                foreach (int x in occupiedBottomPositions.Select(p => p.Item1).OrderBy(x => x))
                {
                    if (x + 1 < layout.LayoutSize.X && !occupiedPositions.Contains((x + 1, secondaryY)))
                    {
                        Log.Info($"  [FindPosition] Found available position adjacent to building (secondary side): ({x + 1}, {secondaryY}, 0)");
                        return new RelTile3i(x + 1, secondaryY, 0);
                    }
                    if (x - 1 >= 0 && !occupiedPositions.Contains((x - 1, secondaryY)))
                    {
                        Log.Info($"  [FindPosition] Found available position adjacent to building (secondary side): ({x - 1}, {secondaryY}, 0)");
                        return new RelTile3i(x - 1, secondaryY, 0);
                    }
                }
                
                // Fall back to scanning entire secondary row
                Log.Info($"  [FindPosition] No adjacent positions available on secondary side, scanning entire secondary row...");
                // This is the last resort for outputs; if it finds nothing, control falls through
                // to the exception below.
                for (int x = 0; x < layout.LayoutSize.X; x++)
                {
                    if (!occupiedPositions.Contains((x, secondaryY)))
                    {
                        Log.Info($"  [FindPosition] Found available position in secondary row scan: ({x}, {secondaryY}, 0)");
                        return new RelTile3i(x, secondaryY, 0);
                    }
                }
            }

            // Reached only after both edges are full; the message names the primary column and the
            // secondary row that were searched.
            throw new InvalidOperationException(
                $"Cannot add {portType} port to {layout.ToString()}: " +
                "No available positions. " +
                $"Tried primary side (X={primaryX}), secondary side ({(portType == IoPortType.Input ? "Y=" + (layout.LayoutSize.Y - 1) : "Y=0")}). " +
                $"Layout size: {layout.LayoutSize}, Existing ports: {layout.Ports.Length}. " +
                "All positions are occupied!");
        }

        /// <summary>
        /// Only names of ports of the requested type are considered. Inputs take the lowest free
        /// letter from 'A' and outputs the highest free letter from 'Z'. For example, existing
        /// inputs A and C give B, and existing outputs Z and Y give X.
        /// </summary>
        private static char GetNextAvailablePortName(EntityLayout layout, IoPortType portType)
        {
            // Collect all existing port names for this type
            var existingNames = new HashSet<char>();
            foreach (var port in layout.Ports)
            {
                if (port.Type == portType)
                {
                    existingNames.Add(port.Name);
                }
            }

            // Inputs take the first free letter from 'A' upward,
            // outputs take the first free letter from 'Z' downward
            if (portType == IoPortType.Input)
            {
                // The char loop bounds are inclusive, so exactly 26 letters are tried before
                // falling through.
                for (char c = 'A'; c <= 'Z'; c++)
                {
                    if (!existingNames.Contains(c))
                    {
                        return c;
                    }
                }
            }
            else if (portType == IoPortType.Output)
            {
                for (char c = 'Z'; c >= 'A'; c--)
                {
                    if (!existingNames.Contains(c))
                    {
                        return c;
                    }
                }
            }

            // Reached when all 26 letters are taken for this type, or when the type is neither
            // Input nor Output.
            throw new InvalidOperationException(
                $"No available port names for type {portType}. " +
                "All letters A-Z are used. " +
                "Consider implementing multi-character port names or limiting port additions.");
        }

        /// <summary>
        /// Maps each edge to the direction pointing away from the layout. Left (X = 0) faces
        /// MinusX, Right faces PlusX, Top (highest Y) faces PlusY and Bottom (Y = 0) faces MinusY.
        /// </summary>
        private static Direction90 GetPortDirection(PortPlacement placement)
        {
            switch (placement)
            {
                case PortPlacement.Left:
                    return Direction90.MinusX;
                case PortPlacement.Right:
                    return Direction90.PlusX;
                case PortPlacement.Top:
                    return Direction90.PlusY;
                case PortPlacement.Bottom:
                    return Direction90.MinusY;
                default:
                    throw new ArgumentOutOfRangeException(nameof(placement));
            }
        }
    }
}
