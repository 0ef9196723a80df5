// Stand-in for the game's conveyor path (not the game's code): the points it passes, in order.
using System.Linq;
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Factory.Transports
{
    public class TransportTrajectory
    {
        public readonly ImmutableArray<TransportWaypoint> Waypoints;

        public TransportTrajectory(ImmutableArray<TransportWaypoint> waypoints) { Waypoints = waypoints; }

        /// <summary>The tiles where it starts and ends, and the way it runs at both.</summary>
        public readonly Tile3i Start;
        public readonly Tile3i End;
        public readonly Direction90 Direction;

        /// <summary>A straight path along x or y from one tile to another, a waypoint on each tile.</summary>
        public TransportTrajectory(Tile3i start, Tile3i end)
        {
            Start = start;
            End = end;
            int dx = System.Math.Sign(end.X - start.X), dy = System.Math.Sign(end.Y - start.Y);
            Direction = dx > 0 ? Direction90.PlusX : dx < 0 ? Direction90.MinusX : dy < 0 ? Direction90.MinusY : Direction90.PlusY;
            int steps = System.Math.Max(System.Math.Abs(end.X - start.X), System.Math.Abs(end.Y - start.Y));
            Waypoints = ImmutableArray.Create(System.Linq.Enumerable.Range(0, steps + 1).Select(i =>
                new TransportWaypoint(new RelTile3f((start.X + dx * i).ToFix32(), (start.Y + dy * i).ToFix32(), start.Z.ToFix32()))).ToArray());
        }
    }
}
