// Stand-in for the game's point of a conveyor path (not the game's code).
namespace Mafi.Core.Factory.Transports
{
    public readonly struct TransportWaypoint
    {
        public readonly RelTile3f Position;

        public TransportWaypoint(RelTile3f position) { Position = position; }
    }
}
