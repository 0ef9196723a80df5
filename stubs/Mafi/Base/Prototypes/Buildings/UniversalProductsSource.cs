// Stand-in for the base game's products source (not the game's code): each step it offers one unit
// on each connected output port, of the first product that the port's shape carries.
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;

namespace Mafi.Base.Prototypes.Buildings
{
    public class UniversalProductsSource : LayoutEntity, IEntityWithPorts, IEntityWithSimUpdate
    {
        public ImmutableArray<IoPort> Ports { get; }
        public Quantity ProductsCreated { get; private set; }

        public UniversalProductsSource(EntityId id, UniversalProductsSourceProto proto, TileTransform transform, EntityContext context)
            : base(id, proto, transform, context)
        {
            Ports = proto.Ports.Map((template, i) => IoPort.CreateFor(context.PortIdFactory.GetNextId(), this, proto.Layout, transform, template, i));
        }

        public void SimUpdate()
        {
            if (IsNotEnabled)
                return;
            foreach (IoPort port in Ports.Where(p => p.IsConnectedAsOutput))
            {
                ProductProto product = Context.ProtosDb.All<ProductProto>().FirstOrDefault(p => p.Type == port.Template.Shape.AllowedProductType);
                if (product == null)
                    continue;
                var pq = new ProductQuantity(product, Quantity.One);
                new IoPortData(port).SendAsMuchAs(ref pq);
                ProductsCreated += Quantity.One - pq.Quantity;
            }
        }

        public Quantity ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort) => pq.Quantity;

        public void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort) { }
    }
}
