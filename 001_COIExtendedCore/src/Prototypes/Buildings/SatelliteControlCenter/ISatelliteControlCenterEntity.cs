/*
 * Defines a satellite control center. For each satellite type it has a readable and settable
 * target count, a needed count, an auto-deploy switch, and a deploy call that returns a bool. A
 * flag reports whether the center is active.
 */
using Mafi.Core.Entities;
using Mafi.Serialization;
using COIExtended.Core.Space;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

public interface ISatelliteControlCenterEntity : IEntity, IObjectWithTitle, IIsSafeAsHashKey
{
    int GetTargetCount(SatelliteType type);
    void SetTargetCount(SatelliteType type, int targetCount);

    int GetSatellitesNeeded(SatelliteType type);

    bool GetAutoDeployEnabled(SatelliteType type);
    void SetAutoDeployEnabled(SatelliteType type, bool enabled);
    bool TryDeploySatellites(SatelliteType type, int count);

    bool IsActive { get; }
}
