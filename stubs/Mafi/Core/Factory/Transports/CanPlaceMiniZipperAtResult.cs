// Stand-in for the game's transports (not the game's code): where a transport may be cut for a small building.
namespace Mafi.Core.Factory.Transports
{
    public readonly struct CanPlaceMiniZipperAtResult
    {
        public readonly Transport Transport;
        public readonly Tile3i Position;

        public CanPlaceMiniZipperAtResult(Transport transport, Tile3i position)
        {
            Transport = transport;
            Position = position;
        }
    }
}
