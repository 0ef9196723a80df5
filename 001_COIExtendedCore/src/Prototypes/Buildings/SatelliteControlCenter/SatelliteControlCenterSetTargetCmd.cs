using COIExtended.Core.Space;
using Mafi;
using Mafi.Core.Input;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

/// <summary>
/// Sets how many satellites of a type the control center keeps deployed when auto-deploy is on.
/// </summary>
public sealed class SatelliteControlCenterSetTargetCmd : InputCommand
{
    public readonly EntityId ControlCenterId;
    public readonly SatelliteType SatelliteType;
    public readonly int TargetCount;

    public SatelliteControlCenterSetTargetCmd(EntityId controlCenterId, SatelliteType satelliteType, int targetCount)
    {
        ControlCenterId = controlCenterId;
        SatelliteType = satelliteType;
        TargetCount = targetCount;
    }
}
