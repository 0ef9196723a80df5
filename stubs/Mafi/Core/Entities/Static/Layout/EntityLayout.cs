// Stand-in for the game's layout entities (not the game's code): a layout keeps the text it was
// parsed from, its tiles and its ports.
using System;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Entities.Static.Layout
{
    public class EntityLayout
    {
        public readonly string SourceLayoutStr;
        public readonly ImmutableArray<LayoutTile> LayoutTiles;
        public readonly ImmutableArray<RelTile3i> TerrainVertices;
        public readonly ImmutableArray<IoPortTemplate> Ports;
        public readonly EntityLayoutParams LayoutParams;
        public readonly int CollapseVerticesThreshold;
        public readonly RelTile3i OriginTile;

        public EntityLayout(string sourceLayoutStr, ImmutableArray<LayoutTile> layoutTiles, ImmutableArray<RelTile3i> terrainVertices,
            ImmutableArray<IoPortTemplate> ports, EntityLayoutParams layoutParams, int collapseVerticesThreshold, RelTile3i originTile)
        {
            SourceLayoutStr = sourceLayoutStr;
            LayoutTiles = layoutTiles;
            TerrainVertices = terrainVertices;
            Ports = ports;
            LayoutParams = layoutParams;
            CollapseVerticesThreshold = collapseVerticesThreshold;
            OriginTile = originTile;
        }

        /// <summary>Width and depth in tiles (ports included), and the highest tile.</summary>
        public RelTile3i LayoutSize
        {
            get
            {
                string[] lines = SourceLayoutStr.Split('\n');
                return new RelTile3i(lines.Max(l => l.Length) / 3, lines.Length, LayoutTiles.Select(t => t.Height).DefaultIfEmpty().Max());
            }
        }

        public override string ToString()
            => string.Join(" / ", SourceLayoutStr.Split('\n').Select(l => l.Trim()))
               + (Ports.IsEmpty ? "" : "; ports " + string.Join(", ", Ports.Select(p => $"{p.Type} {p.Name} {p.Shape?.LayoutChar}")));
    }
}
