// Stand-in for the game's layout entities (not the game's code).
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Entities.Static.Layout
{
    public abstract class LayoutEntity : LayoutEntityBase
    {
        /// <summary>The entity's ports; none until the entity makes them from its proto.</summary>
        public ImmutableArray<IoPort> Ports { get; protected set; } = ImmutableArray<IoPort>.Empty;

        protected ImmutableArray<IoPortData> ConnectedOutputPorts => Ports.Filter(p => p.IsConnectedAsOutput).Map(p => new IoPortData(p));

        protected LayoutEntity(EntityId id, LayoutEntityProto proto, TileTransform transform, EntityContext context)
            : base(id, proto, transform, context)
        {
        }

        public virtual void OnPortConnectionChanged(IoPort ourPort, IoPort otherPort) { }
    }
}
