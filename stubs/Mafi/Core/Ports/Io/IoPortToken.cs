// Stand-in for the game's handle of a port that sends to an entity (not the game's code).
namespace Mafi.Core.Ports.Io
{
    public readonly struct IoPortToken
    {
        public readonly int PortIndex;

        public IoPortToken(int portIndex) { PortIndex = portIndex; }
    }
}
