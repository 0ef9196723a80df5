// Stand-in for the game's conveyor, pipe and channel prototype (not the game's code): what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.Transports
{
    /// <summary>
    /// Each of the three constructors fills only some fields: the first sets throughput alone, the
    /// second sets port shape and power, and the third chains to the second and then adds
    /// throughput.
    /// </summary>
    public class TransportProto : StaticEntityProto
    {
        public readonly PartialQuantity ThroughputPerTick;
        public readonly IoPortShapeProto PortsShape;
        /// <summary>Electricity used per 100 tiles of length.</summary>
        public readonly Electricity ElectricityPer100Tiles;

        public TransportProto(ID id, Str strings, EntityLayout layout, Gfx graphics, PartialQuantity throughputPerTick)
            : base(id, strings, layout, graphics)
        {
            ThroughputPerTick = throughputPerTick;
        }

        public TransportProto(ID id, Str strings, IoPortShapeProto portsShape, EntityCosts costs, Electricity electricityPer100Tiles)
            : base(id, strings, null, costs, null)
        {
            PortsShape = portsShape;
            ElectricityPer100Tiles = electricityPer100Tiles;
        }

        public TransportProto(ID id, Str strings, IoPortShapeProto portsShape, EntityCosts costs, Electricity electricityPer100Tiles,
            PartialQuantity throughputPerTick)
            : this(id, strings, portsShape, costs, electricityPer100Tiles)
        {
            ThroughputPerTick = throughputPerTick;
        }
    }
}
