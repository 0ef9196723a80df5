// Stand-in for the game's shipyard (not the game's code): placed on the map, the cargo it holds, one
// buffer a product. Its own step does nothing with the cargo; ports only let products in.
using System.Linq;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;

namespace Mafi.Core.Buildings.Shipyard
{
    public class Shipyard : LayoutEntity, IEntityWithPorts, IEntityWithSimUpdate
    {
        private readonly Dict<ProductProto, ProductBuffer> m_cargo = new Dict<ProductProto, ProductBuffer>();

        public new ShipyardProto Prototype => (ShipyardProto)base.Prototype;
        public ImmutableArray<IoPort> Ports { get; }
        private ImmutableArray<IoPortData> ConnectedOutputPorts => Ports.Filter(p => p.IsConnectedAsOutput).Map(p => new IoPortData(p));

        public Shipyard(EntityId id, ShipyardProto proto, TileTransform transform, EntityContext context) : base(id, proto, transform, context)
        {
            Ports = proto.Ports.Map((template, i) => IoPort.CreateFor(context.PortIdFactory.GetNextId(), this, proto.Layout, transform, template, i));
        }

        /// <summary>The cargo it holds (what the host shows).</summary>
        public Lyst<ProductQuantity> Cargo
        {
            get
            {
                var cargo = new Lyst<ProductQuantity>();
                PeekAllCargo(cargo);
                return cargo;
            }
        }

        public void PeekAllCargo(Lyst<ProductQuantity> aggregated)
        {
            foreach (ProductBuffer buffer in m_cargo.Values.Where(b => b.IsNotEmpty))
                aggregated.Add(new ProductQuantity(buffer.Product, buffer.Quantity));
        }

        /// <summary>Stores cargo; returns what did not fit.</summary>
        public Quantity StoreCargo(ProductQuantity pq) => getOrCreateCargoBufferFor(pq.Product).StoreAsMuchAs(pq.Quantity);

        public Quantity ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort) => StoreCargo(pq);

        public void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort) { }

        public void SimUpdate() { }

        private ProductBuffer getOrCreateCargoBufferFor(ProductProto product)
        {
            if (!m_cargo.TryGetValue(product, out ProductBuffer buffer))
            {
                buffer = new ProductBuffer(Prototype.CargoCapacity, product);
                m_cargo.Add(product, buffer);
            }
            return buffer;
        }
    }
}
