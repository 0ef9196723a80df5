// Stand-in for the game's rails (not the game's code): the path a rail follows, from a curve.
using Mafi.Core.Entities.Static.Layout;
using Mafi.Curves;

namespace Mafi.Core.Trains
{
    public class TrainTrackTrajectoryData
    {
        public readonly CubicBezierCurve2f Curve;

        private TrainTrackTrajectoryData(CubicBezierCurve2f curve) { Curve = curve; }

        /// <summary>The trajectory along the curve; the stand-in's curves always make one.</summary>
        public static bool TryCreateFromCurve(int height, CubicBezierCurve2f curve, bool isSlope, Option<IEntityLayoutParser> layoutParser,
            out TrainTrackTrajectoryData trajectory, out EntityLayout layout, out string error, object a, object b, int c, int d,
            object e, object f, RelTile2f startPositionOffset)
        {
            trajectory = new TrainTrackTrajectoryData(curve);
            layout = null;
            error = null;
            return true;
        }
    }
}
