/*
 * Routes three control center commands to the entity named by their id, through the
 * ISatelliteControlCenterEntity interface. A shared lookup marks the command failed when no such
 * entity is found. Otherwise target and auto-deploy commands always succeed, and deploy commands
 * succeed or fail with the entity's deploy result.
 */
using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

/// <summary>
/// Applies the control center inspector's commands to the control center they name.
/// </summary>
[GlobalDependency(RegistrationMode.AsEverything)]
public class SatelliteControlCenterCommandsProcessor : ICommandProcessor<SatelliteControlCenterSetTargetCmd>,
    ICommandProcessor<SatelliteControlCenterDeploySatellitesCmd>, ICommandProcessor<SatelliteControlCenterSetAutoDeployCmd>
{
    private readonly IEntitiesManager m_entitiesManager;

    public SatelliteControlCenterCommandsProcessor(IEntitiesManager entitiesManager)
    {
        m_entitiesManager = entitiesManager;
    }

    public void Invoke(SatelliteControlCenterSetTargetCmd cmd)
    {
        // When the entity is missing, the helper has already set the error, so nothing else is
        // done here. SatelliteControlCenter clamps negative targets to 0.
        if (tryGetControlCenter(cmd, cmd.ControlCenterId, out ISatelliteControlCenterEntity controlCenter))
        {
            controlCenter.SetTargetCount(cmd.SatelliteType, cmd.TargetCount);
            cmd.SetResultSuccess();
        }
    }

    public void Invoke(SatelliteControlCenterDeploySatellitesCmd cmd)
    {
        if (!tryGetControlCenter(cmd, cmd.ControlCenterId, out ISatelliteControlCenterEntity controlCenter))
            return;
        // A false result, for example from an inactive center or a refused deploy, becomes an
        // error naming the count and type.
        if (controlCenter.TryDeploySatellites(cmd.SatelliteType, cmd.Count))
            cmd.SetResultSuccess();
        else
            cmd.SetResultError($"Could not deploy {cmd.Count} {cmd.SatelliteType} satellite(s).");
    }

    public void Invoke(SatelliteControlCenterSetAutoDeployCmd cmd)
    {
        if (tryGetControlCenter(cmd, cmd.ControlCenterId, out ISatelliteControlCenterEntity controlCenter))
        {
            controlCenter.SetAutoDeployEnabled(cmd.SatelliteType, cmd.Enabled);
            cmd.SetResultSuccess();
        }
    }

    /// <summary>
    /// Both the error and the false return are needed: callers return early on false without
    /// setting a result of their own.
    /// </summary>
    private bool tryGetControlCenter(InputCommand cmd, EntityId id, out ISatelliteControlCenterEntity controlCenter)
    {
        if (m_entitiesManager.TryGetEntity(id, out controlCenter))
            return true;
        cmd.SetResultError($"Satellite control center {id} was not found.");
        return false;
    }
}
