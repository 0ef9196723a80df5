// Stand-in for the game's snapshot of a connected port (not the game's code): sends products to the
// owner of the port it is connected to.
using Mafi.Core.Products;

namespace Mafi.Core.Ports.Io
{
    public readonly struct IoPortData
    {
        public readonly IoPort Port;

        public IoPortData(IoPort port) { Port = port; }

        public int PortIndex => Port.PortIndex;
        public ProductType AllowedProductType => Port.Template.Shape?.AllowedProductType ?? default;
        public Option<IEntityWithPorts> ConnectedTo => Port.ConnectedPort.HasValue ? Option.Some(Port.ConnectedPort.Value.OwnerEntity) : Option<IEntityWithPorts>.None;
        public char Name => Port.Name;
        public IoPortToken ConnectedPortToken => new IoPortToken(Port.ConnectedPort.ValueOrNull?.PortIndex ?? -1, Port.ConnectedPort.ValueOrNull?.Name ?? default);

        /// <summary>Sends what the connected owner takes; returns what it did not take.</summary>
        public Quantity SendAsMuchAs(ProductQuantity pq)
        {
            SendAsMuchAs(ref pq);
            return pq.Quantity;
        }

        /// <summary>Sends what the connected owner takes; pq keeps what it did not take.</summary>
        public void SendAsMuchAs(ref ProductQuantity pq)
        {
            if (ConnectedTo.IsNone || pq.IsEmpty)
                return;
            Quantity notTaken = ConnectedTo.Value.ReceiveAsMuchAsFromPort(pq, ConnectedPortToken);
            pq = pq.WithNewQuantity(notTaken);
        }

        /// <summary>Sends from the buffer what the connected owner takes, at most what the port carries a step; returns how much went.</summary>
        public Quantity SendAsMuchAsFromBuffer(IProductBuffer buffer)
        {
            if (ConnectedTo.IsNone || buffer.Quantity.IsNotPositive)
                return Quantity.Zero;
            Quantity toSend = buffer.Quantity.Min(new Quantity(Port.GetMaxThroughputPerTick().Value.ToIntCeiled()));
            Quantity notTaken = ConnectedTo.Value.ReceiveAsMuchAsFromPort(new ProductQuantity(buffer.Product, toSend), ConnectedPortToken);
            return buffer.RemoveAsMuchAs(toSend - notTaken);
        }
    }
}
