/*
 * Registers new transports and throughput counters, then changes the transport prototypes in place
 * from the mod settings. The three settings are read once and passed to each new transport's
 * costs. Throughput is then overwritten for the fourteen listed tiers, base game and new alike.
 * Last, electricity use is scaled across every transport registered so far. This order matters:
 * the new transports must exist before their throughput is set and their electricity is scaled, or
 * GetOrThrow fails and they miss the multiplier.
 */
using COIExtended.Core.Factory.ThroughputDisplay;
using COIExtended.Core.UserSettings;
using Mafi;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Mods;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Transports;

/// <summary>
/// Registers the fourth tier of flat and loose conveyors, the second molten metal channel and a
/// throughput counter for each port shape, then applies the transport settings: the throughput of
/// every tier, and the construction, electricity and maintenance multipliers. The new transports'
/// costs go through MapWithMultipliers; the electricity multiplier scales every transport.
/// </summary>
internal class ExtraTransportsData : IModData
{
    /// <summary>The throughput settings give products a minute; a minute is 600 ticks.</summary>
    private const int TICKS_PER_MINUTE = 600;

    /// <summary>
    /// The changes made here act on shared prototypes, so running this a second time would scale
    /// electricity a second time.
    /// </summary>
    public void RegisterData(ProtoRegistrator registrator)
    {
        ModSettingsDb settings = ModSettingsDb.Instance;
        // Construction and electricity are float multipliers; maintenance comes from a dropdown
        // read as an int.
        float construction = settings.GetInnerSettingValue<ModSettingFloat>(Ids.Settings.TransportConstructionMultiplier).Value;
        float electricity = settings.GetInnerSettingValue<ModSettingFloat>(Ids.Settings.TransportElectricityMultiplier).Value;
        int maintenance = settings.GetInnerSettingValue<ModSettingDropdown>(Ids.Settings.TransportMaintenanceMultiplier).AsInt();

        // Both fourth-tier conveyors take the same ConveyorT4ElectricityPer100 value.
        addTransport(registrator, Ids.Transports.FlatConveyorT4, "Flat conveyor IV", Mafi.Base.Ids.IoPortShapes.FlatConveyor,
            Costs.Transports.FlatConveyorT4, Costs.Transports.ConveyorT4ElectricityPer100, construction, maintenance);
        addTransport(registrator, Ids.Transports.LooseMaterialConveyorT4, "Loose conveyor IV", Mafi.Base.Ids.IoPortShapes.LooseMaterialConveyor,
            Costs.Transports.LooseMaterialConveyorT4, Costs.Transports.ConveyorT4ElectricityPer100, construction, maintenance);
        // The channel is given zero electricity, so the later electricity scaling leaves it at
        // zero.
        addTransport(registrator, Ids.Transports.MoltenMetalChannelT2, "Molten metal channel II", Mafi.Base.Ids.IoPortShapes.MoltenMetalChannel,
            Costs.Transports.MoltenMetalChannelT2, Electricity.Zero, construction, maintenance);

        // Adds one counter for each of the four port shapes, each built from that shape's own
        // prototype.
        foreach (Proto.ID shapeId in new[] { Mafi.Base.Ids.IoPortShapes.FlatConveyor, Mafi.Base.Ids.IoPortShapes.LooseMaterialConveyor,
                     Mafi.Base.Ids.IoPortShapes.Pipe, Mafi.Base.Ids.IoPortShapes.MoltenMetalChannel })
            addCounter(registrator, registrator.PrototypesDb.GetOrThrow<IoPortShapeProto>(shapeId));

        (StaticEntityProto.ID Transport, string Setting)[] throughputs =
        {
            (Mafi.Base.Ids.Transports.FlatConveyor, Ids.Settings.FlatConveyorBeltT1Throughput),
            (Mafi.Base.Ids.Transports.FlatConveyorT2, Ids.Settings.FlatConveyorBeltT2Throughput),
            (Mafi.Base.Ids.Transports.FlatConveyorT3, Ids.Settings.FlatConveyorBeltT3Throughput),
            (Ids.Transports.FlatConveyorT4, Ids.Settings.FlatConveyorBeltT4Throughput),
            (Mafi.Base.Ids.Transports.LooseMaterialConveyor, Ids.Settings.LooseConveyorBeltT1Throughput),
            (Mafi.Base.Ids.Transports.LooseMaterialConveyorT2, Ids.Settings.LooseConveyorBeltT2Throughput),
            (Mafi.Base.Ids.Transports.LooseMaterialConveyorT3, Ids.Settings.LooseConveyorBeltT3Throughput),
            (Ids.Transports.LooseMaterialConveyorT4, Ids.Settings.LooseConveyorBeltT4Throughput),
            (Mafi.Base.Ids.Transports.PipeT1, Ids.Settings.FluidTransportT1Throughput),
            (Mafi.Base.Ids.Transports.PipeT2, Ids.Settings.FluidTransportT2Throughput),
            (Mafi.Base.Ids.Transports.PipeT3, Ids.Settings.FluidTransportT3Throughput),
            (Mafi.Base.Ids.Transports.PipeT4, Ids.Settings.FluidTransportT4Throughput),
            (Mafi.Base.Ids.Transports.MoltenMetalChannel, Ids.Settings.MoltenChannelT1Throughput),
            (Ids.Transports.MoltenMetalChannelT2, Ids.Settings.MoltenChannelT2Throughput),
        };
        // Each setting's value, in products a minute, replaces the tier's ThroughputPerTick,
        // whatever value the tier had before.
        foreach (var (transportId, setting) in throughputs)
        {
            int perMinute = settings.GetInnerSettingValue<ModSettingDropdown>(setting).AsInt();
            // Makes the per-tick value an exact fraction: 60 a minute gives 60/600 = 0.1 a tick,
            // and 45 gives 0.075.
            registrator.PrototypesDb.GetOrThrow<TransportProto>(transportId)
                .SetPrivateProperty("ThroughputPerTick", new PartialQuantity(Fix32.FromFraction(perMinute, TICKS_PER_MINUTE)));
        }

        // A multiplier near 1 leaves every transport untouched. Otherwise a multiplier of 1.5
        // becomes 150 percent and turns 100 kW per 100 tiles into 150 kW.
        if (!electricity.IsNear(1f))
        {
            // Goes over every TransportProto in the database, not only the ones added above.
            foreach (TransportProto transport in registrator.PrototypesDb.All<TransportProto>())
                transport.SetPrivateProperty("ElectricityPer100Tiles", transport.ElectricityPer100Tiles.ScaledBy(Percent.FromFloat(electricity)));
        }
    }

    /// <summary>
    /// Only construction and maintenance take the settings; the middle factor passed to
    /// MapWithMultipliers is fixed at 1.
    /// </summary>
    private static void addTransport(ProtoRegistrator registrator, StaticEntityProto.ID id, string name, Proto.ID shapeId,
        EntityCostsTpl costs, Electricity electricityPer100, float constructionMultiplier, int maintenanceMultiplier)
    {
        // Throws if the shape is not registered yet.
        IoPortShapeProto shape = registrator.PrototypesDb.GetOrThrow<IoPortShapeProto>(shapeId);
        registrator.PrototypesDb.Add(new TransportProto(id, Proto.CreateStr(id, name), shape,
            costs.MapWithMultipliers(registrator, constructionMultiplier, 1f, maintenanceMultiplier), electricityPer100));
    }

    /// <summary>A throughput counter for transports of the shape: a one-tile piece with a port on each side.</summary>
    private static void addCounter(ProtoRegistrator registrator, IoPortShapeProto shape)
    {
        // The id is made from the shape's id, so every shape gets one counter of its own, such as
        // "Counter_" followed by that shape id.
        var id = new StaticEntityProto.ID("Counter_" + shape.Id.Value);
        char c = shape.LayoutChar;
        // Ports A and B both use the shape's LayoutChar, so the counter connects only to
        // transports of that shape, one on each side of its single tile.
        EntityLayout layout = registrator.LayoutParser.ParseLayoutOrThrow($"A{c}>[1]>{c}B");
        var graphics = new ThroughputDisplayProto.Gfx("Assets/Core/Counters/" + id.Value + ".prefab", "Sign/Text",
            categories: registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Transports));
        // The shown name includes the shape's own name, which tells the four counters apart in the
        // toolbar.
        registrator.PrototypesDb.Add(new ThroughputDisplayProto(id, Proto.CreateStr(id, "Throughput counter (" + shape.Strings.Name + ")",
            "Counts the products passing through it."), layout, graphics));
    }
}
