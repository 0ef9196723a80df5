// Stand-in for the game's port of a placed entity (not the game's code): its owner, its template and
// the port it is connected to. Products go through it to the connected port's owner.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Ports.Io
{
    public class IoPort
    {
        /// <summary>What a port carries a step unless its owner says otherwise.</summary>
        public static readonly PartialQuantity DEFAULT_THROUGHPUT_PER_TICK = new PartialQuantity(Fix32.One);

        public readonly IoPortId Id;
        public readonly IEntityWithPorts OwnerEntity;
        public readonly IoPortTemplate Template;
        public readonly int PortIndex;

        public Option<IoPort> ConnectedPort { get; private set; }
        public PartialQuantity MaxThroughputPerTick { get; set; } = DEFAULT_THROUGHPUT_PER_TICK;

        public IoPort(IoPortId id, IEntityWithPorts ownerEntity, IoPortTemplate template, int portIndex)
        {
            Id = id;
            OwnerEntity = ownerEntity;
            Template = template;
            PortIndex = portIndex;
        }

        public static IoPort CreateFor(IoPortId id, IEntityWithPorts owner, EntityLayout layout, TileTransform transform, IoPortTemplate template, int index)
            => new IoPort(id, owner, template, index);

        public char Name => Template.Name;
        public IoPortType Type => Template.Type;
        public bool IsConnected => ConnectedPort.HasValue;
        public bool IsNotConnected => !IsConnected;
        public bool IsConnectedAsInput => IsConnected && Type == IoPortType.Input;
        public bool IsConnectedAsOutput => IsConnected && Type == IoPortType.Output;

        /// <summary>The slower of this port and the one it is connected to.</summary>
        public PartialQuantity GetMaxThroughputPerTick()
            => ConnectedPort.HasValue ? MaxThroughputPerTick.Min(ConnectedPort.Value.MaxThroughputPerTick) : MaxThroughputPerTick;

        /// <summary>Connects two ports of opposite directions and tells both owners.</summary>
        public void ConnectTo(IoPort other)
        {
            ConnectedPort = other;
            other.ConnectedPort = this;
            OwnerEntity.OnPortConnectionChanged(this, other);
            other.OwnerEntity.OnPortConnectionChanged(other, this);
        }

        public void Disconnect()
        {
            if (ConnectedPort.IsNone)
                return;
            IoPort other = ConnectedPort.Value;
            ConnectedPort = Option<IoPort>.None;
            other.ConnectedPort = Option<IoPort>.None;
            OwnerEntity.OnPortConnectionChanged(this, other);
            other.OwnerEntity.OnPortConnectionChanged(other, this);
        }

        public override string ToString() => $"{Name} {Type}{(IsConnected ? $" to {ConnectedPort.Value.OwnerEntity.Id}" : "")}";
    }
}
