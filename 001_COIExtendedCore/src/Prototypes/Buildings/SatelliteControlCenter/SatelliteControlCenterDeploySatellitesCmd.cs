using COIExtended.Core.Space;
using Mafi;
using Mafi.Core.Input;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

/// <summary>
/// Deploys that many stored satellites of a type into the network.
/// </summary>
public sealed class SatelliteControlCenterDeploySatellitesCmd : InputCommand
{
    public readonly EntityId ControlCenterId;
    public readonly SatelliteType SatelliteType;
    public readonly int Count;

    public SatelliteControlCenterDeploySatellitesCmd(EntityId controlCenterId, SatelliteType satelliteType, int count)
    {
        ControlCenterId = controlCenterId;
        SatelliteType = satelliteType;
        Count = count;
    }
}
