// Stand-in for the game's conveyor (not the game's code): its path, its two ports (in at the start,
// out at the end) and the first product on it.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Factory.Transports
{
    public class Transport : Entity, IEntityWithPorts, IRenderedEntity
    {
        public new TransportProto Prototype => (TransportProto)base.Prototype;
        public TransportTrajectory Trajectory { get; }
        public ImmutableArray<IoPort> Ports { get; }
        public IoPort StartInputPort => Ports[0];
        public TransportedProductMutable? FirstProduct { get; set; }
        public bool IsConstructed { get; set; } = true;

        public Transport(EntityId id, TransportProto proto, TransportTrajectory trajectory, IoPortIdFactory portIdFactory) : base(id, proto)
        {
            Trajectory = trajectory;
            Ports = ImmutableArray.Create(
                // In at its start, facing back; out past its end, facing on: the next conveyor's start, or the port of
                // an entity there; of its proto's port shape.
                new IoPort(portIdFactory.GetNextId(), this, new IoPortTemplate(new PortSpec('A', IoPortType.Input, proto.PortsShape, false), default, default), 0,
                    trajectory.Start, trajectory.Direction.Inverse),
                new IoPort(portIdFactory.GetNextId(), this, new IoPortTemplate(new PortSpec('B', IoPortType.Output, proto.PortsShape, false), default, default), 1,
                    new Tile3i(trajectory.End.X + trajectory.Direction.Vector.X, trajectory.End.Y + trajectory.Direction.Vector.Y, trajectory.End.Z), trajectory.Direction));
            foreach (IoPort port in Ports)
                port.MaxThroughputPerTick = proto.ThroughputPerTick;
        }

        public Quantity ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort) => pq.Quantity;

        public void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort) { }
    }
}
