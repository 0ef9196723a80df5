/*
 * Defines the prototype of an elevated roadway, a layout entity that is also a road graph piece
 * with its own lanes. Lane trajectories are stored in layout space. For a placed entity they are
 * rotated and flipped by its tile transform, and each result is cached per rotation/flip value so
 * that every orientation is computed only once. Graph node keys for lane ends are built on demand
 * from the lane metadata using the same transform.
 */
using COIExtended.Logistics.Entities.Roadways;
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Reprocessing;
using Mafi.Core.ModLoading;
using Mafi.Core.Prototypes;
using Mafi.Core.Roads;
using Mafi.Localization;
using System;
using System.Collections.Generic;

namespace COIExtended.Logistics.Prototypes.Roadways
{
    /// <summary>
    /// Every member is set once in the constructor, except the trajectory cache, which is filled
    /// lazily.
    /// </summary>
    internal class ElevatedRoadwayProto : LayoutEntityProto, IRoadGraphEntityProto, ILayoutEntityProto, IStaticEntityProto, IEntityProto, IProto
    {
        /// <summary>
        /// Holds one slot for each raw rotation/flip value from 0 to 7. Slots start as default
        /// arrays, which count as not valid until GetTransformedLanes fills them.
        /// </summary>
        private readonly ImmutableArray<RoadLaneTrajectory>[] m_transformedTrajectoriesCache;

        public override Type EntityType => typeof(ElevatedRoadway);

        public RelTile1f MaxVehicleSpeedPerTick { get; }

        public ImmutableArray<RoadLaneSpec> LanesSpecs { get; }

        public ImmutableArray<RoadLaneMetadata> LanesData { get; }

        public ImmutableArray<RoadLaneTrajectory> LanesTrajectories { get; }

        /// <summary>
        /// Forwards layout, costs, graphics and the optional build settings to the base. The
        /// remaining base arguments are fixed: three false flags, no percent, no thickness and no
        /// tags.
        /// </summary>
        public ElevatedRoadwayProto(
          StaticEntityProto.ID id,
          Proto.Str strings,
          EntityLayout layout,
          EntityCosts costs,
          RelTile1f maxVehiclesSpeedPerTick,
          ImmutableArray<RoadLaneSpec> lanesSpecs,
          ImmutableArray<RoadLaneMetadata> lanesData,
          ImmutableArray<RoadLaneTrajectory> lanesTrajectories,
          LayoutEntityProto.Gfx graphics,
          Duration? constructionDurationPerProduct = null,
          Upoints? boostCost = null,
          bool cannotBeBuiltByPlayer = false,
          bool cannotBeReflected = false,
          bool doNotCheckVehicleGoalHeightRange = false,
          bool roundPillarsToIntegerTiles = false)
          : base(id, strings, layout, costs, graphics, constructionDurationPerProduct, boostCost, cannotBeBuiltByPlayer, cannotBeReflected, doNotCheckVehicleGoalHeightRange, false, false, false, new Percent?(), new ThicknessTilesF?(), (IEnumerable<Tag>)null)
        {
            this.MaxVehicleSpeedPerTick = maxVehiclesSpeedPerTick;
            this.LanesSpecs = lanesSpecs;
            this.LanesData = lanesData;
            this.LanesTrajectories = lanesTrajectories;
            m_transformedTrajectoriesCache = new ImmutableArray<RoadLaneTrajectory>[8];
        }

        /// <summary>
        /// Indexes into the cached transformed array, so laneIndex must be a valid index into
        /// LanesTrajectories.
        /// </summary>
        public RoadLaneTrajectory GetTransformedLane(TileTransform transform, int laneIndex)
        {
            return GetTransformedLanes(transform)[laneIndex];
        }

        /// <summary>
        /// Takes laneIndex before transform, the reverse of GetTransformedLane. It transforms the
        /// lane's start position around the center tile and transforms its direction signs. It then
        /// builds the node key from that position, that direction and the lane's start type.
        /// laneIndex must be valid for LanesData.
        /// </summary>
        public RoadGraphNodeKey GetTransformedStartGraphNode(int laneIndex, TileTransform transform)
        {
            RoadLaneMetadata laneMetadata = this.LanesData[laneIndex];
            return RoadGraphNodeKey.FromPosition(this.Layout.TransformPoint_RelToCenterTile(laneMetadata.StartPosition, transform), new RoadGraphNodeDirection(this.Layout.TransformDirection(laneMetadata.StartDirection.DirectionSigns, transform)), laneMetadata.StartType);
        }

        /// <summary>
        /// Works like the start node method, but uses the lane's end position, end direction and
        /// end type.
        /// </summary>
        public RoadGraphNodeKey GetTransformedEndGraphNode(int laneIndex, TileTransform transform)
        {
            RoadLaneMetadata laneMetadata = this.LanesData[laneIndex];
            return RoadGraphNodeKey.FromPosition(this.Layout.TransformPoint_RelToCenterTile(laneMetadata.EndPosition, transform), new RoadGraphNodeDirection(this.Layout.TransformDirection(laneMetadata.EndDirection.DirectionSigns, transform)), laneMetadata.EndType);
        }

        public ImmutableArray<RoadLaneTrajectory> GetTransformedLanes(TileTransform transform)
        {
            // Only the rotation/flip part of the transform is used as the cache key. Transforms
            // that differ only in position therefore get the same cached array.
            int rawValue = transform.Transform90RotFlip.RawValue;
            ImmutableArray<RoadLaneTrajectory> roadLaneTrajectoryArray = m_transformedTrajectoriesCache[rawValue];
            if (roadLaneTrajectoryArray.IsNotValid)
            {
                // On first use for an orientation, the array is computed and stored in that slot.
                // Later calls with the same orientation return it directly.
                roadLaneTrajectoryArray = m_transformedTrajectoriesCache[rawValue] = ComputeTransformedTrajectory(transform);
            }
            return roadLaneTrajectoryArray;
        }

        protected ImmutableArray<RoadLaneTrajectory> ComputeTransformedTrajectory(
          TileTransform transform)
        {
            // For each lane, center samples are transformed as points relative to the center tile,
            // and direction samples are transformed as directions. The segment length prefix sums
            // are passed through unchanged, because rotating or flipping does not change the
            // distances between samples.
            return LanesTrajectories.Map(x =>
            {
                var centerSamples = x.LaneCenterSamples.Map(s =>
                    Layout.TransformRelativeF_Point_RelToCenterTile(s,
                        transform));
                var directionSamples = x.LaneDirectionSamples.Map(s =>
                    Layout.TransformDirection(s, transform));

                return new RoadLaneTrajectory(centerSamples, directionSamples,
                    x.SegmentLengthsPrefixSums);
            });
        }
    }

}
