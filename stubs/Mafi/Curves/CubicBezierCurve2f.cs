// Stand-in for the game's curves (not the game's code): a cubic Bezier curve through its four points.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Curves
{
    public class CubicBezierCurve2f
    {
        /// <summary>Start, two control points and end.</summary>
        public readonly ImmutableArray<Vector2f> ControlPoints;

        public CubicBezierCurve2f(ImmutableArray<Vector2f> controlPoints) { ControlPoints = controlPoints; }

        /// <summary>The point at t (0 at the start, 1 at the end).</summary>
        public Vector2f Sample(double t)
        {
            double u = 1 - t;
            double[] w = { u * u * u, 3 * u * u * t, 3 * u * t * t, t * t * t };
            double x = 0, y = 0;
            for (int i = 0; i < 4; i++)
            {
                x += w[i] * ControlPoints[i].X.ToDouble();
                y += w[i] * ControlPoints[i].Y.ToDouble();
            }
            return new Vector2f(x.ToFix32(), y.ToFix32());
        }
    }
}
