// Stand-in for the game's sorter (not the game's code): a connector with the ports of its layout.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Factory.Sorters
{
    public class Sorter : Entity, IEntityWithPorts
    {
        public ImmutableArray<IoPort> Ports { get; }

        public Sorter(EntityId id, SorterProto proto, IoPortIdFactory portIdFactory) : base(id, proto)
        {
            Ports = proto.Ports.Map((template, i) => new IoPort(portIdFactory.GetNextId(), this, template, i));
        }

        public Quantity ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort) => pq.Quantity;

        public void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort) { }
    }
}
