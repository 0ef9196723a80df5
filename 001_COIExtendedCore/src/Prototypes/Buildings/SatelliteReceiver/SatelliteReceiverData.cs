using COIExtended.Core.Space;
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteReceiver;

/// <summary>
/// Registers the satellite receiver: one mode for each satellite network. Every mode feeds the grid
/// with what the network allocates to the receiver, up to the mode's capacity; the supercomputer
/// mode gives computing instead of electricity. It starts in the solar power mode.
/// </summary>
internal class SatelliteReceiverData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        ImmutableArray<ReceiverMode> modes = ImmutableArray.Create(
            electricityMode("Solar power", SatelliteType.SolarPower, 10.Mw()),
            electricityMode("High-nickel solar power", SatelliteType.HighNi, 10.Mw()),
            electricityMode("Laser communication", SatelliteType.LaserComm, 3.Mw()),
            new ReceiverMode("Orbital supercomputing", SatelliteType.Supercomputer, Electricity.Zero, 10.TFlops(),
                isConsumer: false, isGenerator: true, Electricity.Zero, Computing.Zero),
            electricityMode("Relay", SatelliteType.Relay, 2.Mw()));

        registrator.PrototypesDb.Add(new SatelliteReceiverProto(
            Ids.Buildings.SatelliteReceiver,
            Proto.CreateStr(Ids.Buildings.SatelliteReceiver, "Satellite receiver",
                "Receives power or computing beamed down by the satellites deployed in orbit. Its mode picks the satellite network it aligns with."),
            registrator.LayoutParser.ParseLayoutOrThrow("[4][4][4][4]", "[4][6][6][4]", "[4][6][6][4]", "[4][4][4][4]"),
            Costs.Buildings.SatelliteReceiver.MapToEntityCosts(registrator),
            new LayoutEntityProto.Gfx("Assets/Base/Buildings/SatelliteReceiver.prefab", "Assets/Core/Icons/SatelliteReceiver.png",
                registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Power_General)),
            modes,
            modes[0]));
    }

    private static ReceiverMode electricityMode(string name, SatelliteType type, Electricity capacity)
        => new ReceiverMode(name, type, capacity, Computing.Zero, isConsumer: false, isGenerator: true, Electricity.Zero, Computing.Zero);
}
