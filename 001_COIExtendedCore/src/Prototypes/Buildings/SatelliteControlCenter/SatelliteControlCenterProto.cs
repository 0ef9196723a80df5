using System;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

/// <summary>
/// The satellite control center building, from which the satellites stored in orbit are deployed.
/// </summary>
public class SatelliteControlCenterProto : LayoutEntityProto
{
    public SatelliteControlCenterProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Gfx graphics)
        : base(id, strings, layout, costs, graphics)
    {
    }

    public override Type EntityType => typeof(SatelliteControlCenter);
}
