// Stand-in for the game's conveyor prototype (not the game's code): what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Factory.Transports
{
    public class TransportProto : StaticEntityProto
    {
        public readonly PartialQuantity ThroughputPerTick;

        public TransportProto(ID id, Str strings, EntityLayout layout, Gfx graphics, PartialQuantity throughputPerTick)
            : base(id, strings, layout, graphics)
        {
            ThroughputPerTick = throughputPerTick;
        }
    }
}
