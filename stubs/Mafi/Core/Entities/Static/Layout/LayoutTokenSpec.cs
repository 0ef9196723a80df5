// Stand-in for the game's layout entities (not the game's code): what a custom token stands for.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static.Layout
{
    /// <summary>
    /// The parser reads only HeightFrom, HeightToExcl and Constraint from a spec. The other fields
    /// are stored but not read there.
    /// </summary>
    public readonly struct LayoutTokenSpec
    {
        public readonly int HeightFrom;
        public readonly int HeightToExcl;
        public readonly LayoutTileConstraint Constraint;
        public readonly int? TerrainSurfaceHeight;
        public readonly int? MinTerrainHeight;
        public readonly int? MaxTerrainHeight;

        public readonly Fix32? VehicleSurfaceHeight;
        public readonly Proto.ID? TileSurfaceId;
        public readonly Proto.ID? SurfaceWhenBuiltId;
        public readonly bool IsRamp;
        public readonly bool IgnoreForCollisions;

        public LayoutTokenSpec(int heightFrom, int heightToExcl, LayoutTileConstraint constraint = LayoutTileConstraint.None,
            int? terrainSurfaceHeight = null, int? minTerrainHeight = null, int? maxTerrainHeight = null, Fix32? vehicleSurfaceHeight = null,
            Proto.ID? tileSurfaceId = null, Proto.ID? surfaceWhenBuiltId = null, bool isRamp = false, bool ignoreForCollisions = false)
        {
            VehicleSurfaceHeight = vehicleSurfaceHeight;
            TileSurfaceId = tileSurfaceId;
            SurfaceWhenBuiltId = surfaceWhenBuiltId;
            IsRamp = isRamp;
            IgnoreForCollisions = ignoreForCollisions;
            HeightFrom = heightFrom;
            HeightToExcl = heightToExcl;
            Constraint = constraint;
            TerrainSurfaceHeight = terrainSurfaceHeight;
            MinTerrainHeight = minTerrainHeight;
            MaxTerrainHeight = maxTerrainHeight;
        }
    }
}
