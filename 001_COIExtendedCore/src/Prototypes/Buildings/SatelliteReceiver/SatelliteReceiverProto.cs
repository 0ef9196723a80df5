using System;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteReceiver;

/// <summary>
/// A satellite receiver building: the modes it can be switched between, and the one it starts in.
/// </summary>
public class SatelliteReceiverProto : LayoutEntityProto
{
    public readonly ImmutableArray<ReceiverMode> AvailableModes;
    public readonly ReceiverMode DefaultMode;

    public SatelliteReceiverProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Gfx graphics,
        ImmutableArray<ReceiverMode> availableModes, ReceiverMode defaultMode)
        : base(id, strings, layout, costs, graphics)
    {
        AvailableModes = availableModes;
        DefaultMode = defaultMode;
    }

    public override Type EntityType => typeof(SatelliteReceiver);
}
