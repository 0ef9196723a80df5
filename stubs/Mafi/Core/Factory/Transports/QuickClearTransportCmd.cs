// Stand-in for the game's input commands (not the game's code): clear the products off a transport.
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Factory.Transports
{
    public class QuickClearTransportCmd : InputCommand
    {
        public readonly EntityId TransportId;

        public QuickClearTransportCmd(EntityId transportId) { TransportId = transportId; }
    }
}
