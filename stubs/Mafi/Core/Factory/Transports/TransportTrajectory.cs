// Stand-in for the game's conveyor path (not the game's code): the points it passes, in order.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Factory.Transports
{
    public class TransportTrajectory
    {
        public readonly ImmutableArray<TransportWaypoint> Waypoints;

        public TransportTrajectory(ImmutableArray<TransportWaypoint> waypoints) { Waypoints = waypoints; }
    }
}
