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

        /// <summary>A point relative to the layout's center, turned and reflected as the transform says.</summary>
        public Vector2f TransformRelativeF_Point_RelToCenterTile(Vector2f point, TileTransform transform)
        {
            var (x, y) = transform.Transform90RotFlip.Apply(point.X.ToDouble(), point.Y.ToDouble());
            return new Vector2f(x.ToFix32(), y.ToFix32());
        }

        /// <summary>A point relative to the layout's center, on the map.</summary>
        public Vector2f TransformPoint_RelToCenterTile(Vector2f point, TileTransform transform)
        {
            Vector2f relative = TransformRelativeF_Point_RelToCenterTile(point, transform);
            return new Vector2f(relative.X + transform.Position.X, relative.Y + transform.Position.Y);
        }

        public Vector2f TransformDirection(Vector2f direction, TileTransform transform) => TransformRelativeF_Point_RelToCenterTile(direction, transform);

        public Vector2i TransformDirection(Vector2i direction, TileTransform transform)
        {
            var (x, y) = transform.Transform90RotFlip.Apply(direction.X, direction.Y);
            return new Vector2i((int)x, (int)y);
        }

        public override string ToString()
            => string.Join(" / ", SourceLayoutStr.Split('\n').Select(l => l.Trim()))
               + (Ports.IsEmpty ? "" : "; ports " + string.Join(", ", Ports.Select(p => $"{p.Type} {p.Name} {p.Shape?.LayoutChar}")));
    }
}
