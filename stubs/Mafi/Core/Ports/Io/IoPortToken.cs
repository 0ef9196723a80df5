// Stand-in for the game's handle of a port that sends to an entity (not the game's code).
namespace Mafi.Core.Ports.Io
{
    public readonly struct IoPortToken
    {
        public readonly int PortIndex;

        /// <summary>The name of the port that PortIndex is.</summary>
        public readonly char Name;

        public IoPortToken(int portIndex, char name = default)
        {
            PortIndex = portIndex;
            Name = name;
        }
    }
}
