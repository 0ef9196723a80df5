/*
 * Handles the set-mode command by looking up the receiver by id, checking the requested index
 * against its prototype's AvailableModes, and calling TrySwitchMode. Every failure is logged as a
 * warning and the command is dropped.
 */
using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.GameLoop;
using Mafi.Core.Input;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteReceiver;

/// <summary>
/// Command handler for SatelliteReceiverSetModeCmd classes.
/// </summary>
[GlobalDependency(RegistrationMode.AsEverything)]
public class SatelliteReceiverCommandsProcessor : ICommandProcessor<SatelliteReceiverSetModeCmd>, IAction<SatelliteReceiverSetModeCmd>
{
    private readonly IEntitiesManager m_entitiesManager;

    public SatelliteReceiverCommandsProcessor(IEntitiesManager entitiesManager)
    {
        m_entitiesManager = entitiesManager;
    }

    public void Invoke(SatelliteReceiverSetModeCmd cmd)
    {
        // A missing id, or an entity that is not a SatelliteReceiver, gives an empty Option.
        Option<global::COIExtended.Core.Prototypes.Buildings.SatelliteReceiver.SatelliteReceiver> entity = m_entitiesManager.GetEntity<global::COIExtended.Core.Prototypes.Buildings.SatelliteReceiver.SatelliteReceiver>(cmd.ReceiverId);
        if (!entity.HasValue)
        {
            Log.Warning($"SatelliteReceiverCommandsProcessor: Receiver {cmd.ReceiverId} not found");
            return;
        }
        global::COIExtended.Core.Prototypes.Buildings.SatelliteReceiver.SatelliteReceiver receiver = entity.Value;
        // The index is checked here, before it is used to index AvailableModes.
        if (cmd.ModeIndex < 0 || cmd.ModeIndex >= receiver.Prototype.AvailableModes.Length)
        {
            Log.Warning($"SatelliteReceiverCommandsProcessor: Invalid mode index {cmd.ModeIndex}");
            return;
        }
        ReceiverMode receiverMode = receiver.Prototype.AvailableModes[cmd.ModeIndex];
        // TrySwitchMode can still refuse the switch when the receiver is disabled or not yet
        // constructed.
        if (!receiver.TrySwitchMode(receiverMode))
        {
            Log.Warning($"SatelliteReceiverCommandsProcessor: Failed to switch receiver {cmd.ReceiverId} to mode {receiverMode.Name}");
        }
        else
        {
            Log.Info($"SatelliteReceiverCommandsProcessor: Successfully switched receiver {cmd.ReceiverId} to mode {receiverMode.Name}");
        }
    }
}
