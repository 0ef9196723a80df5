// Stand-in for the game's layout entities (not the game's code): one tile of a layout.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static.Layout
{
    public readonly struct LayoutTile
    {
        public readonly Vector2i Coord;
        public readonly int Height;
        public readonly int MinHeight;
        public readonly LayoutTileConstraint Constraint;
        public readonly Option<Proto> TileSurfaceProto;

        public LayoutTile(Vector2i coord, int minHeight, int height, LayoutTileConstraint constraint)
        {
            Coord = coord;
            MinHeight = minHeight;
            Height = height;
            Constraint = constraint;
            TileSurfaceProto = Option<Proto>.None;
        }
    }
}
