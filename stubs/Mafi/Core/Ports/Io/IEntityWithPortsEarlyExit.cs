// Stand-in for the game's interface of entities that can refuse a port cheaply (not the game's code).
namespace Mafi.Core.Ports.Io
{
    public interface IEntityWithPortsEarlyExit : IEntityWithPorts
    {
        bool CouldReceiveFromPortEarlyExit(IoPortToken sourcePort);
    }
}
