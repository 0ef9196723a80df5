using Mafi;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Mods;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;
using TransportCosts = COIExtended.Logistics.Logistics.Costs.Transports;

namespace COIExtended.Logistics.Prototypes
{
    /// <summary>
    /// Registers the new transport tiers (flat and loose conveyors IV, molten metal channel II) with
    /// the costs of Logistics.Costs.Transports and a throughput in products a minute (600 ticks),
    /// and one throughput counter for each port shape.
    /// Runs before TrainResearchData, whose node unlocks the new transports.
    /// </summary>
    public class TransportsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            addTransport(registrator, Ids.Transports.FlatConveyorT4, "Flat conveyor IV", Mafi.Base.Ids.IoPortShapes.FlatConveyor,
                TransportCosts.FlatConveyorT4, TransportCosts.ConveyorT4ElectricityPer100, 900);
            addTransport(registrator, Ids.Transports.LooseMaterialConveyorT4, "Loose conveyor IV", Mafi.Base.Ids.IoPortShapes.LooseMaterialConveyor,
                TransportCosts.LooseConveyorT4, TransportCosts.ConveyorT4ElectricityPer100, 900);
            addTransport(registrator, Ids.Transports.MoltenMetalChannelT2, "Molten metal channel II", Mafi.Base.Ids.IoPortShapes.MoltenMetalChannel,
                TransportCosts.MoltenMetalChannelT2, Electricity.Zero, 600);

            foreach (IoPortShapeProto.ID shapeId in new[] { Mafi.Base.Ids.IoPortShapes.FlatConveyor, Mafi.Base.Ids.IoPortShapes.LooseMaterialConveyor,
                         Mafi.Base.Ids.IoPortShapes.Pipe, Mafi.Base.Ids.IoPortShapes.MoltenMetalChannel })
            {
                addCounter(registrator, registrator.PrototypesDb.GetOrThrow<IoPortShapeProto>(shapeId));
            }
        }

        private static void addTransport(ProtoRegistrator registrator, StaticEntityProto.ID id, string name, IoPortShapeProto.ID shapeId,
            EntityCostsTpl costs, Electricity electricityPer100, int throughputPerMinute)
        {
            IoPortShapeProto shape = registrator.PrototypesDb.GetOrThrow<IoPortShapeProto>(shapeId);
            registrator.PrototypesDb.Add(new TransportProto(id, Proto.CreateStr(id, name), shape, costs.MapToEntityCosts(registrator), electricityPer100,
                new PartialQuantity(Fix32.FromFraction(throughputPerMinute, 600))));
        }

        /// <summary>
        /// One tile with an input port on the west side and an output port on the east side, both of
        /// the given shape. The sign on the model shows the counted throughput.
        /// </summary>
        private static void addCounter(ProtoRegistrator registrator, IoPortShapeProto shape)
        {
            StaticEntityProto.ID id = Logistics.IdsCore.Transports.GetCounterIdFor(shape.Id);
            char c = shape.LayoutChar;
            EntityLayout layout = registrator.LayoutParser.ParseLayoutOrThrow($"A{c}>[1]>{c}B");
            var graphics = new ThroughputDisplayProto.Gfx("Assets/COIExtended/Counters/" + id.Value + ".prefab", "Sign/Text",
                categories: registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Transports));
            registrator.PrototypesDb.Add(new ThroughputDisplayProto(id, Proto.CreateStr(id, "Throughput counter (" + shape.Strings.Name + ")",
                "Counts the products passing through it."), layout, graphics));
        }
    }
}
