// Stand-in for the game's port of a placed entity (not the game's code): its owner, its template,
// where it stands on the map and the port it is connected to. Products go through it to the
// connected port's owner.
using Mafi.Core.Entities;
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

        /// <summary>The tile the port stands on and the direction it faces (away from its owner), on the map.</summary>
        public readonly Tile3i Position;
        public readonly Direction90 Direction;

        public Option<IoPort> ConnectedPort { get; private set; }
        public PartialQuantity MaxThroughputPerTick { get; set; } = DEFAULT_THROUGHPUT_PER_TICK;

        public IoPort(IoPortId id, IEntityWithPorts ownerEntity, IoPortTemplate template, int portIndex, Tile3i position = default, Direction90 direction = default)
        {
            Id = id;
            OwnerEntity = ownerEntity;
            Template = template;
            PortIndex = portIndex;
            Position = position;
            Direction = direction;
        }

        public static IoPort CreateFor(IoPortId id, IEntityWithPorts owner, EntityLayout layout, TileTransform transform, IoPortTemplate template, int index)
            => new IoPort(id, owner, template, index, transform.Transform(template.RelativePosition), transform.Transform90RotFlip.Apply(template.RelativeDirection));

        /// <summary>Whether the two can connect: on one tile, facing each other, of one shape, an input and an output.</summary>
        public bool CanConnectTo(IoPort other)
            => other.OwnerEntity != OwnerEntity && other.Position.Equals(Position) && other.Direction == Direction.Inverse
               && other.Template.Shape == Template.Shape && other.Type != Type && other.Type != IoPortType.Any && Type != IoPortType.Any;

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

        public override string ToString() => $"{Name} {Type} at {Position}{(IsConnected ? $" to {ConnectedPort.Value.OwnerEntity.Id}" : "")}";
    }
}
