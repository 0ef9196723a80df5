using COIExtended.Core.Space;
using Mafi;
using Mafi.Core.Input;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

/// <summary>
/// Turns the automatic deployment of a satellite type on or off.
/// </summary>
public sealed class SatelliteControlCenterSetAutoDeployCmd : InputCommand
{
    public readonly EntityId ControlCenterId;
    public readonly SatelliteType SatelliteType;
    public readonly bool Enabled;

    public SatelliteControlCenterSetAutoDeployCmd(EntityId controlCenterId, SatelliteType satelliteType, bool enabled)
    {
        ControlCenterId = controlCenterId;
        SatelliteType = satelliteType;
        Enabled = enabled;
    }
}
