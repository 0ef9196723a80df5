// Stand-in for the game's roads (not the game's code): a lane as given: its path on the ground, its
// height along the path, and the kind of road at each end.
using Mafi.Curves;

namespace Mafi.Core.Roads
{
    public readonly struct RoadLaneSpec
    {
        public readonly CubicBezierCurve2f Trajectory;
        public readonly CubicBezierCurve2f Heights;
        public readonly RoadLaneType StartType;
        public readonly RoadLaneType EndType;
        public readonly bool IsOneWay;

        public RoadLaneSpec(CubicBezierCurve2f trajectory, CubicBezierCurve2f heights, RoadLaneType startType, RoadLaneType endType, bool isOneWay)
        {
            Trajectory = trajectory;
            Heights = heights;
            StartType = startType;
            EndType = endType;
            IsOneWay = isOneWay;
        }
    }
}
