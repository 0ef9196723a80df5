// Stand-in for the game's interface of entities with ports (not the game's code).
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;

namespace Mafi.Core.Ports.Io
{
    public interface IEntityWithPorts : IEntity
    {
        ImmutableArray<IoPort> Ports { get; }
        bool IsConstructed { get; }

        /// <summary>Takes what it can of the products from its port; returns what it did not take.</summary>
        Quantity ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort);

        void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort);
    }
}
