// Stand-in for the game's layout entities (not the game's code): what a custom token stands for.
namespace Mafi.Core.Entities.Static.Layout
{
    public readonly struct LayoutTokenSpec
    {
        public readonly int HeightFrom;
        public readonly int HeightToExcl;
        public readonly LayoutTileConstraint Constraint;
        public readonly int? TerrainSurfaceHeight;
        public readonly int? MinTerrainHeight;
        public readonly int? MaxTerrainHeight;

        public LayoutTokenSpec(int heightFrom, int heightToExcl, LayoutTileConstraint constraint = LayoutTileConstraint.None,
            int? terrainSurfaceHeight = null, int? minTerrainHeight = null, int? maxTerrainHeight = null)
        {
            HeightFrom = heightFrom;
            HeightToExcl = heightToExcl;
            Constraint = constraint;
            TerrainSurfaceHeight = terrainSurfaceHeight;
            MinTerrainHeight = minTerrainHeight;
            MaxTerrainHeight = maxTerrainHeight;
        }
    }
}
