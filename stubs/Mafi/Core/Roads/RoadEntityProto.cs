// Stand-in for the game's roads (not the game's code): TryCreateLanes samples each lane's path into
// points, directions and lengths, and takes its ends for the road graph.
using System;
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Roads
{
    public class RoadEntityProto : RoadEntityProtoBase
    {
        public RoadEntityProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, RelTile1f maxVehiclesSpeedPerTick,
            ImmutableArray<RoadLaneSpec> lanesSpecs, ImmutableArray<RoadLaneMetadata> lanesData, ImmutableArray<RoadLaneTrajectory> lanesTrajectories, Gfx graphics)
            : base(id, strings, layout, costs, maxVehiclesSpeedPerTick, lanesSpecs, lanesData, lanesTrajectories, graphics) { }

        /// <summary>False, with the reason, when a lane has no length.</summary>
        public static bool TryCreateLanes(ImmutableArray<RoadLaneSpec> specs, out ImmutableArray<RoadLaneMetadata> lanes,
            out ImmutableArray<RoadLaneTrajectory> trajectories, out string error, int samplesPerLane)
        {
            var lanesList = new List<RoadLaneMetadata>();
            var trajectoriesList = new List<RoadLaneTrajectory>();
            for (int laneIndex = 0; laneIndex < specs.Length; laneIndex++)
            {
                RoadLaneSpec spec = specs[laneIndex];
                var points = new List<Vector2f>();
                var directions = new List<Vector2f>();
                var lengths = new List<Fix32>();
                double length = 0;
                for (int i = 0; i <= samplesPerLane; i++)
                {
                    Vector2f point = spec.Trajectory.Sample((double)i / samplesPerLane);
                    if (i > 0)
                    {
                        Vector2f previous = points[i - 1];
                        double dx = (point.X - previous.X).ToDouble(), dy = (point.Y - previous.Y).ToDouble();
                        length += Math.Sqrt(dx * dx + dy * dy);
                        directions.Add(new Vector2f(dx.ToFix32(), dy.ToFix32()));
                    }
                    points.Add(point);
                    lengths.Add(length.ToFix32());
                }
                if (length <= 0)
                {
                    lanes = default;
                    trajectories = default;
                    error = $"Lane {laneIndex} has no length.";
                    return false;
                }
                directions.Insert(0, directions[0]);
                lanesList.Add(new RoadLaneMetadata(points[0], new RoadGraphNodeDirection(signs(directions[0])), spec.StartType,
                    points[points.Count - 1], new RoadGraphNodeDirection(signs(directions[directions.Count - 1])), spec.EndType));
                trajectoriesList.Add(new RoadLaneTrajectory(points.ToImmutableArray(), directions.ToImmutableArray(), lengths.ToImmutableArray()));
            }
            lanes = lanesList.ToImmutableArray();
            trajectories = trajectoriesList.ToImmutableArray();
            error = null;
            return true;
        }

        private static Vector2i signs(Vector2f v) => new Vector2i(Math.Sign(v.X.RawValue), Math.Sign(v.Y.RawValue));
    }
}
