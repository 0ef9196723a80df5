/*
 * Defines the prototype of a roadway entrance, a road entrance prototype whose entity type is
 * RoadwayEntrance and whose graphics carry an extra sound prefab path. The constructor passes all
 * lane and terrain connection data to the base road entrance prototype, together with the
 * graphics. It also keeps the graphics in their derived type.
 */
using COIExtended.Logistics.Entities.Roadways;
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.ModLoading;
using Mafi.Core.Prototypes;
using Mafi.Core.Roads;
using System;

namespace COIExtended.Logistics.Prototypes.Roadways
{
    public class RoadwayEntranceProto : RoadEntranceEntityProto
    {
        public override Type EntityType => typeof(RoadwayEntrance);

        /// <summary>
        /// Holds the same object that was given to the base constructor, typed as
        /// RoadwayEntranceProto.Gfx so SoundPrefabPath can be read without a cast.
        /// </summary>
        public RoadwayEntranceProto.Gfx Graphics { get; }

        public RoadwayEntranceProto(
          StaticEntityProto.ID id,
          Proto.Str strings,
          EntityLayout layout,
          EntityCosts costs,
          RelTile1f maxVehiclesSpeedPerTick,
          ImmutableArray<RoadLaneSpec> lanesSpecs,
          ImmutableArray<RoadLaneMetadata> lanesData,
          ImmutableArray<RoadLaneTrajectory> lanesTrajectories,
          ImmutableArray<LaneTerrainConnectionSpec> terrainConnections,
          RoadwayEntranceProto.Gfx graphics)
          : base(id, strings, layout, costs, maxVehiclesSpeedPerTick, lanesSpecs, lanesData, lanesTrajectories, terrainConnections, graphics)
        {
            this.Graphics = graphics;
        }

        /// <summary>
        /// Extends the road graphics with a sound prefab path. The other values go to the base,
        /// with the base's last flag fixed to false.
        /// </summary>
        public class Gfx : RoadEntityProtoBase.Gfx
        {
            /// <summary>
            /// Stored exactly as given; the constructor does not check it.
            /// </summary>
            public readonly string SoundPrefabPath;

            public Gfx(
              string prefabPath,
              string soundPrefabPath,
              ImmutableArray<ToolbarEntryData> categories,
              RelTile3f prefabOrigin = default,
              AngleDegrees1f? yawForGeneratedIcon = null)
              : base(prefabPath, categories, prefabOrigin, yawForGeneratedIcon, false)
            {
                this.SoundPrefabPath = soundPrefabPath;
            }
        }
    }
}
