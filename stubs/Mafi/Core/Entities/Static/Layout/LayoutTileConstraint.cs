// Stand-in for the game's layout entities (not the game's code): what the ground under a tile must be.
using System;

namespace Mafi.Core.Entities.Static.Layout
{
    [Flags]
    public enum LayoutTileConstraint
    {
        None = 0,
        Ocean = 1,
        Ground = 2,
    }

    public static class LayoutTileConstraintExtensions
    {
        public static bool HasAnyConstraints(this LayoutTileConstraint constraint, LayoutTileConstraint other) => (constraint & other) != 0;
    }
}
