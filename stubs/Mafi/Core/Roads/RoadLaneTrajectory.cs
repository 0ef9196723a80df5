// Stand-in for the game's roads (not the game's code): points along a lane, the direction at each,
// and the length from the start to each point.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Roads
{
    public readonly struct RoadLaneTrajectory
    {
        public readonly ImmutableArray<Vector2f> LaneCenterSamples;
        public readonly ImmutableArray<Vector2f> LaneDirectionSamples;
        public readonly ImmutableArray<Fix32> SegmentLengthsPrefixSums;

        public RoadLaneTrajectory(ImmutableArray<Vector2f> laneCenterSamples, ImmutableArray<Vector2f> laneDirectionSamples, ImmutableArray<Fix32> segmentLengthsPrefixSums)
        {
            LaneCenterSamples = laneCenterSamples;
            LaneDirectionSamples = laneDirectionSamples;
            SegmentLengthsPrefixSums = segmentLengthsPrefixSums;
        }

        public Fix32 Length => SegmentLengthsPrefixSums.IsEmpty ? Fix32.Zero : SegmentLengthsPrefixSums[SegmentLengthsPrefixSums.Length - 1];

        public override string ToString() => $"{LaneCenterSamples.Length} points, {Length} tiles";
    }
}
