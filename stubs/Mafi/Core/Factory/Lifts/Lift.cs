// Stand-in for the game's lift (not the game's code): placed on the map, it takes products in at one
// port and gives them out at the other after a delay that grows with its height; its buffer holds one
// delay's worth of one product a step.
using System.Runtime.CompilerServices;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Factory.Lifts
{
    public class Lift : LayoutEntity, IEntityWithPorts
    {
        public static readonly Duration DELAY_BASE = 10.Ticks();
        public static readonly Duration DELAY_PER_HEIGHT = 5.Ticks();
        public static readonly Percent BUFFER_SCALE = 100.Percent();

        private readonly LiftProto m_proto;
        private Percent m_animationSpeed = Percent.Hundred;
        private Duration m_delay;

        public ImmutableArray<IoPort> Ports { get; }
        public Quantity MaxBufferSize { get; private set; }
        public Percent AnimationSpeed => m_animationSpeed;
        public Duration Delay => m_delay;

        public Lift(EntityId id, LiftProto proto, TileTransform transform, EntityContext context) : base(id, proto, transform, context)
        {
            m_proto = proto;
            Ports = proto.Ports.Map((template, i) => IoPort.CreateFor(context.PortIdFactory.GetNextId(), this, proto.Layout, transform, template, i));
            // A lift carries what is brought to it: its ports leave the limit to what they connect to.
            foreach (IoPort port in Ports)
                port.MaxThroughputPerTick = PartialQuantity.MaxValue;
            recomputeBufferSizeAndDelay();
        }

        public Quantity ReceiveAsMuchAsFromPort(ProductQuantity pq, IoPortToken sourcePort) => pq.Quantity;

        public void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort) => recomputeBufferSizeAndDelay();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void recomputeBufferSizeAndDelay()
        {
            m_delay = DELAY_BASE + DELAY_PER_HEIGHT * MafiMath.Abs(m_proto.HeightDelta.Value);
            m_animationSpeed = m_proto.HeightDelta.IsNegative ? -Percent.Hundred : Percent.Hundred;
            MaxBufferSize = new Quantity(m_delay.Ticks);
        }
    }
}
