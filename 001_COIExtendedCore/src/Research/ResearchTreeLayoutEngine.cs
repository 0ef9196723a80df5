using System;
using System.Collections.Generic;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace COIExtended.Core.Research;

/// <summary>
/// Arranges the research tree in layers: layer assignment, then barycenter crossing reduction, then
/// chain straightening, then grid coordinates.
/// </summary>
public static class ResearchTreeLayoutEngine
{
    /// <summary>
    /// Vertical spacing between nodes in the same layer.
    /// </summary>
    public static int NodeSpacing { get; set; } = 4;

    /// <summary>
    /// Horizontal spacing between layers.
    /// </summary>
    public static int LayerSpacing { get; set; } = 5;

    /// <summary>
    /// Maximum number of barycenter sweep passes for crossing reduction.
    /// </summary>
    public static int CrossingReductionSweeps { get; set; } = 8;

    public enum FlowDirection
    {
        LeftToRight,
        TopToBottom
    }

    /// <summary>
    /// Computes a crossing-minimized layered layout for the given research nodes.
    /// Uses Sugiyama-style layer assignment followed by barycenter sweep passes.
    /// Returns a dictionary mapping each ResearchNode to its computed grid position.
    /// </summary>
    public static Dict<ResearchNode, Vector2i> ComputeLayout(
        ImmutableArray<ResearchNode> allNodes,
        FlowDirection direction = FlowDirection.LeftToRight)
    {
        // Step 0: Filter out NotAvailable nodes
        var nodes = new Lyst<ResearchNode>();
        // The set gives constant-time membership checks, so edges to filtered-out nodes can be
        // ignored everywhere below.
        var nodeSet = new Set<ResearchNode>();

        foreach (ResearchNode node in allNodes)
        {
            // Unavailable nodes get no position and are never written back, so they keep whatever
            // GridPosition they already had.
            if (node.IsNotAvailable())
            {
                continue;
            }
            nodes.Add(node);
            nodeSet.Add(node);
        }

        if (nodes.Count == 0)
        {
            return new Dict<ResearchNode, Vector2i>();
        }

        // Step 1: Assign layers via DFS memoization
        var layerOf = AssignLayers(nodes, nodeSet);

        // Step 2: Build layer lists and order them via barycenter sweeps
        var layers = BuildAndOrderLayers(nodes, nodeSet, layerOf);

        // Step 3: Assign final coordinates
        return AssignCoordinates(layers, direction);
    }

    /// <summary>
    /// Convenience method that computes the layout and writes positions back to each node's proto.
    /// </summary>
    public static void ApplyLayout(
        ImmutableArray<ResearchNode> allNodes,
        FlowDirection direction = FlowDirection.TopToBottom)
    {
        // Only nodes that are available are returned, so only those protos are changed.
        var layout = ComputeLayout(allNodes, direction);

        foreach (var kvp in layout)
        {
            kvp.Key.Proto.GridPosition = kvp.Value;
        }
    }

    /// <summary>
    /// Assigns each node to a layer via DFS memoization.
    /// Layer = max(layer(parent) for all valid parents) + 1.
    /// Roots (no valid parents) start at layer 0.
    /// </summary>
    private static Dict<ResearchNode, int> AssignLayers(
        Lyst<ResearchNode> nodes,
        Set<ResearchNode> nodeSet)
    {
        var layerOf = new Dict<ResearchNode, int>(nodes.Count);
        // These nodes are on the current recursion stack. Seeing one again means the parent links
        // form a cycle.
        var computing = new Set<ResearchNode>(); // cycle detection

        foreach (var node in nodes)
        {
            // Layers are memoized, so each node is computed once no matter how many children reach
            // it.
            ComputeLayer(node, layerOf, computing, nodeSet);
        }

        return layerOf;
    }

    private static int ComputeLayer(
        ResearchNode node,
        Dict<ResearchNode, int> layerOf,
        Set<ResearchNode> computing,
        Set<ResearchNode> nodeSet)
    {
        if (layerOf.TryGetValue(node, out int cached))
        {
            return cached;
        }

        // Cycle protection: if we're already computing this node, treat it as a root
        if (!computing.Add(node))
        {
            return 0;
        }

        int maxParentLayer = -1;
        foreach (var parent in node.Parents)
        {
            if (!nodeSet.Contains(parent))
            {
                continue;
            }

            int parentLayer = ComputeLayer(parent, layerOf, computing, nodeSet);
            if (parentLayer > maxParentLayer)
            {
                maxParentLayer = parentLayer;
            }
        }

        // A node with no available parents keeps -1 and lands on layer 0. For example, parents on
        // layers 2 and 4 put the node on layer 5.
        int layer = maxParentLayer + 1;
        layerOf[node] = layer;
        computing.Remove(node);
        return layer;
    }

    /// <summary>
    /// Groups nodes by layer into Lyst of Lysts, then applies barycenter
    /// crossing reduction for a fixed number of sweep passes.
    /// </summary>
    private static Lyst<Lyst<ResearchNode>> BuildAndOrderLayers(
        Lyst<ResearchNode> nodes,
        Set<ResearchNode> nodeSet,
        Dict<ResearchNode, int> layerOf)
    {
        // Find max layer
        int maxLayer = 0;
        foreach (var kvp in layerOf)
        {
            if (kvp.Value > maxLayer)
            {
                maxLayer = kvp.Value;
            }
        }

        // Build layer lists
        var layers = new Lyst<Lyst<ResearchNode>>(maxLayer + 1);
        for (int i = 0; i <= maxLayer; i++)
        {
            layers.Add(new Lyst<ResearchNode>());
        }

        foreach (var node in nodes)
        {
            if (layerOf.TryGetValue(node, out int layer))
            {
                layers[layer].Add(node);
            }
        }

        // Compute degree for each node (total valid neighbors)
        var degreeMap = ComputeDegreeMap(nodes, nodeSet);

        // Initial sort within each layer: by current GridPosition y, then by x as tie-breaker
        foreach (var layer in layers)
        {
            // Starting from the existing hand-placed Y then X keeps the authored order as the
            // seed, and ties in later stable passes fall back to it.
            layer.Sort((a, b) =>
            {
                int yCmp = a.GridPosition.Y.CompareTo(b.GridPosition.Y);
                if (yCmp != 0) return yCmp;
                return a.GridPosition.X.CompareTo(b.GridPosition.X);
            });
        }

        // Barycenter heuristic sweeps:
        // Alternate top-down and bottom-up sweeps for fixed number of passes
        for (int pass = 0; pass < CrossingReductionSweeps; pass++)
        {
            // Top-down pass: sort each layer by average parent position in previous layer
            for (int i = 1; i < layers.Count; i++)
            {
                // Layer 0 is the fixed reference at the start of the downward pass. Each later
                // layer is ordered against the layer just above it after that layer was re-sorted.
                SortByBarycenter(layers[i], layers[i - 1], degreeMap, getNeighbors: (node, refLayer) => GetValidParentsInLayer(node, refLayer, nodeSet));
            }

            // Bottom-up pass: sort each layer by average child position in next layer
            for (int i = layers.Count - 2; i >= 0; i--)
            {
                // The upward pass runs from the second-to-last layer back to layer 0, so each
                // layer follows its children's new order.
                SortByBarycenter(layers[i], layers[i + 1], degreeMap, getNeighbors: (node, refLayer) => GetValidChildrenInLayer(node, refLayer, nodeSet));
            }
        }

        // Chain straightening: place single-parent nodes at their parent's position
        // so that linear chains (A→B→C) stay aligned
        StraightenChains(layers, nodeSet);

        return layers;
    }

    /// <summary>
    /// Post-sort pass that places nodes with exactly one valid parent in the previous layer
    /// at the same layer position as that parent. This aligns linear chains, since barycenter
    /// alone can't distinguish between a chain parent and other neighbors.
    /// Runs from the first layer onward, so aligned positions propagate down the chain.
    /// </summary>
    private static void StraightenChains(Lyst<Lyst<ResearchNode>> layers, Set<ResearchNode> nodeSet)
    {
        // Process each layer against the one before it
        for (int i = 1; i < layers.Count; i++)
        {
            // The previous layer has already been straightened, so alignment carries down long
            // chains.
            var prevLayer = layers[i - 1];  // previous (already processed) layer
            var currentLayer = layers[i];   // the layer we're straightening

            // Precompute: for each node in prevLayer, its position in prevLayer
            var posInPrev = new Dict<ResearchNode, int>(prevLayer.Count);
            for (int j = 0; j < prevLayer.Count; j++)
            {
                posInPrev[prevLayer[j]] = j;
            }

            // Gather straightenable pairs: single-parent nodes whose parent is in prevLayer
            var straightenable = new Lyst<(ResearchNode node, int targetPos)>();
            var unstraightenable = new Lyst<ResearchNode>();

            foreach (var node in currentLayer)
            {
                ResearchNode validParent = null;
                int validParentCount = 0;
                foreach (var p in node.Parents)
                {
                    // Only parents in the immediately previous layer count. Parents in earlier
                    // layers do not make a node straightenable.
                    if (posInPrev.ContainsKey(p))
                    {
                        validParent = p;
                        validParentCount++;
                    }
                }

                if (validParentCount == 1 && validParent != null)
                {
                    straightenable.Add((node, posInPrev[validParent]));
                }
                else
                {
                    unstraightenable.Add(node);
                }
            }

            if (straightenable.Count == 0)
            {
                continue;
            }

            // Sort straightenable nodes by their target position
            straightenable.Sort((a, b) => a.targetPos.CompareTo(b.targetPos));

            // Rebuild currentLayer: interleave straightenable nodes at their target positions
            // with unstraightenable nodes filling the gaps
            currentLayer.Clear();
            int si = 0; // index into straightenable
            int ui = 0; // index into unstraightenable
            int totalCount = straightenable.Count + unstraightenable.Count;

            for (int pos = 0; pos < totalCount; pos++)
            {
                if (si < straightenable.Count && ui < unstraightenable.Count)
                {
                    // Both available: pick the one with the target position matching current pos
                    if (straightenable[si].targetPos <= pos)
                    {
                        currentLayer.Add(straightenable[si].node);
                        si++;
                    }
                    else
                    {
                        currentLayer.Add(unstraightenable[ui]);
                        ui++;
                    }
                }
                else if (si < straightenable.Count)
                {
                    currentLayer.Add(straightenable[si].node);
                    si++;
                }
                else
                {
                    currentLayer.Add(unstraightenable[ui]);
                    ui++;
                }
            }
        }
    }

    /// <summary>
    /// Computes the total number of valid parent + child connections for each node.
    /// </summary>
    private static Dict<ResearchNode, int> ComputeDegreeMap(
        Lyst<ResearchNode> nodes,
        Set<ResearchNode> nodeSet)
    {
        var degreeMap = new Dict<ResearchNode, int>(nodes.Count);

        foreach (var node in nodes)
        {
            int degree = 0;
            foreach (var parent in node.Parents)
            {
                if (nodeSet.Contains(parent))
                {
                    degree++;
                }
            }
            foreach (var child in node.Children)
            {
                if (nodeSet.Contains(child))
                {
                    degree++;
                }
            }
            degreeMap[node] = degree;
        }

        return degreeMap;
    }

    /// <summary>
    /// Sorts nodes in a layer by the barycenter (average position) of their neighbors
    /// in a reference layer.
    ///
    /// Nodes without neighbors in the reference layer are placed by degree:
    /// - Degree ≤ 1: pushed to the nearer edge of the layer
    /// - Higher degree: pulled toward the layer center, more strongly the higher the degree
    ///
    /// Ties are broken by degree, higher-degree nodes first.
    /// </summary>
    private static void SortByBarycenter(
        Lyst<ResearchNode> currentLayer,
        Lyst<ResearchNode> referenceLayer,
        Dict<ResearchNode, int> degreeMap,
        GetNeighborsFunc getNeighbors)
    {
        // Build reference position map
        var referencePos = new Dict<ResearchNode, int>(referenceLayer.Count);
        for (int i = 0; i < referenceLayer.Count; i++)
        {
            referencePos[referenceLayer[i]] = i;
        }

        // This is the middle index of the layer, for example 2 for five nodes and 1.5 for four. It
        // decides which edge is nearer.
        float layerCenter = (currentLayer.Count - 1) / 2f;

        // Compute barycenters for each node in current layer
        var barycenters = new Dict<ResearchNode, float>(currentLayer.Count);
        for (int i = 0; i < currentLayer.Count; i++)
        {
            var node = currentLayer[i];
            var neighbors = getNeighbors(node, referenceLayer);

            if (neighbors.Count > 0)
            {
                float sum = 0f;
                int count = 0;
                foreach (var neighbor in neighbors)
                {
                    if (referencePos.TryGetValue(neighbor, out int pos))
                    {
                        sum += pos;
                        count++;
                    }
                }

                // Average position
                barycenters[node] = count > 0 ? sum / count : i;
            }
            else
            {
                // Node without neighbors in the reference layer: place by degree
                int degree = degreeMap.GetValueOrDefault(node, 0);
                if (degree <= 1)
                {
                    // Low-degree node: push to the nearer edge
                    barycenters[node] = i <= layerCenter ? -1f : currentLayer.Count + 1f;
                }
                else
                {
                    // Higher-degree node: pull toward the center
                    float blend = Math.Min(degree / 6f, 1f);
                    barycenters[node] = i + (layerCenter - i) * blend;
                }
            }
        }

        // Sort by barycenter; tie-break by degree (descending) to center high-degree nodes
        currentLayer.Sort((a, b) =>
        {
            float baryA = barycenters.GetValueOrDefault(a, 0f);
            float baryB = barycenters.GetValueOrDefault(b, 0f);
            int cmp = baryA.CompareTo(baryB);
            if (cmp != 0) return cmp;

            // Tie-break: higher-degree nodes first (centered)
            int degA = degreeMap.GetValueOrDefault(a, 0);
            int degB = degreeMap.GetValueOrDefault(b, 0);
            return degB.CompareTo(degA);
        });
    }

    private delegate Lyst<ResearchNode> GetNeighborsFunc(
        ResearchNode node,
        Lyst<ResearchNode> referenceLayer);

    private static Lyst<ResearchNode> GetValidParentsInLayer(
        ResearchNode node,
        Lyst<ResearchNode> layer,
        Set<ResearchNode> nodeSet)
    {
        var result = new Lyst<ResearchNode>();
        foreach (var parent in node.Parents)
        {
            // This is a linear Contains on the list, so each call costs up to the layer size.
            if (nodeSet.Contains(parent) && layer.Contains(parent))
            {
                result.Add(parent);
            }
        }
        return result;
    }

    private static Lyst<ResearchNode> GetValidChildrenInLayer(
        ResearchNode node,
        Lyst<ResearchNode> layer,
        Set<ResearchNode> nodeSet)
    {
        var result = new Lyst<ResearchNode>();
        foreach (var child in node.Children)
        {
            if (nodeSet.Contains(child) && layer.Contains(child))
            {
                result.Add(child);
            }
        }
        return result;
    }

    /// <summary>
    /// Converts the grouped ordered layers into a flat dictionary of GridPositions
    /// with the given flow direction.
    ///
    /// After initial assignment, finds the minimum coordinates and shifts all positions
    /// so that none is negative.
    /// </summary>
    private static Dict<ResearchNode, Vector2i> AssignCoordinates(
        Lyst<Lyst<ResearchNode>> layers,
        FlowDirection direction)
    {
        var result = new Dict<ResearchNode, Vector2i>();

        // First pass: compute layout with center-justified alignment
        int maxSize = 0;
        foreach (var layer in layers)
        {
            if (layer.Count > maxSize) maxSize = layer.Count;
        }

        for (int layerIdx = 0; layerIdx < layers.Count; layerIdx++)
        {
            var layer = layers[layerIdx];
            int layerSize = layer.Count;

            // Center-justify: offset layer so largest layer spans 0..(maxSize-1)*NodeSpacing
            int layerHeight = (layerSize - 1) * NodeSpacing;
            // An empty layer list leaves maxSize at 0, which makes this -NodeSpacing. No node is
            // placed, so it does no harm.
            int maxHeight = (maxSize - 1) * NodeSpacing;
            // Integer division rounds down. For example, with a spacing of 4, a layer of 2 next to
            // a largest layer of 5 gives (16 - 4) / 2 = 6.
            int offset = (maxHeight - layerHeight) / 2;

            for (int nodeIdx = 0; nodeIdx < layerSize; nodeIdx++)
            {
                int primary = layerIdx * LayerSpacing;
                int secondary = offset + nodeIdx * NodeSpacing;

                Vector2i pos;
                if (direction == FlowDirection.LeftToRight)
                {
                    pos = new Vector2i(primary, secondary);
                }
                else
                {
                    pos = new Vector2i(secondary, primary);
                }

                result[layer[nodeIdx]] = pos;
            }
        }

        // Second pass: find minimum coordinates and shift out of negative range
        int minX = int.MaxValue, minY = int.MaxValue;
        foreach (var pos in result.Values)
        {
            if (pos.X < minX) minX = pos.X;
            if (pos.Y < minY) minY = pos.Y;
        }

        // Offsets are never below zero as computed, so this only acts if NodeSpacing or
        // LayerSpacing is set to a negative value.
        if (minX < 0 || minY < 0)
        {
            int shiftX = minX < 0 ? -minX : 0;
            int shiftY = minY < 0 ? -minY : 0;

            // Iterate over a copy of the keys while updating the dictionary
            var shifted = new Lyst<ResearchNode>(result.Keys);
            foreach (var node in shifted)
            {
                var old = result[node];
                result[node] = new Vector2i(old.X + shiftX, old.Y + shiftY);
            }
        }

        return result;
    }
}
