// Stand-in for the base game's products sink (not the game's code): takes every product it is
// offered and destroys it, counting them.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Ports.Io;

namespace Mafi.Base.Prototypes.Buildings
{
    public class UniversalProductsSink : LayoutEntity, IEntityWithPorts
    {
        public ImmutableArray<IoPort> Ports { get; }
        public Quantity ProductsDestroyed { get; private set; }

        public UniversalProductsSink(EntityId id, UniversalProductsSinkProto proto, TileTransform transform, EntityContext context)
            : base(id, proto, transform, context)
        {
            Ports = proto.Ports.Map((template, i) => IoPort.CreateFor(context.PortIdFactory.GetNextId(), this, proto.Layout, transform, template, i));
        }

        public Quantity ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort)
        {
            if (IsNotEnabled)
                return pq.Quantity;
            ProductsDestroyed += pq.Quantity;
            return Quantity.Zero;
        }

        public void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort) { }
    }
}
