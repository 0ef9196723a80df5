// Stand-in for the game's conveyor path (not the game's code): the points it passes, in order.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Factory.Transports
{
    public class TransportTrajectory
    {
        public readonly struct Waypoint
        {
            public readonly RelTile3f Position;

            public Waypoint(RelTile3f position) { Position = position; }
        }

        public readonly ImmutableArray<Waypoint> Waypoints;

        public TransportTrajectory(ImmutableArray<Waypoint> waypoints) { Waypoints = waypoints; }
    }
}
