// Stand-in for the game's roads (not the game's code): a road piece that joins lanes to the terrain.
using System;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Roads
{
    public class RoadEntranceEntityProto : RoadEntityProtoBase
    {
        public ImmutableArray<LaneTerrainConnectionSpec> TerrainConnections { get; }

        public override Type EntityType => typeof(RoadEntranceEntity);

        public RoadEntranceEntityProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, RelTile1f maxVehiclesSpeedPerTick,
            ImmutableArray<RoadLaneSpec> lanesSpecs, ImmutableArray<RoadLaneMetadata> lanesData, ImmutableArray<RoadLaneTrajectory> lanesTrajectories,
            ImmutableArray<LaneTerrainConnectionSpec> terrainConnections, Gfx graphics)
            : base(id, strings, layout, costs, maxVehiclesSpeedPerTick, lanesSpecs, lanesData, lanesTrajectories, graphics)
        {
            TerrainConnections = terrainConnections;
        }
    }
}
