using Mafi;
using Mafi.Core.Input;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteReceiver;

/// <summary>
/// Switches a receiver to the mode at ModeIndex of its prototype's AvailableModes.
/// </summary>
public sealed class SatelliteReceiverSetModeCmd : InputCommand
{
    public readonly EntityId ReceiverId;
    public readonly int ModeIndex;

    public SatelliteReceiverSetModeCmd(EntityId receiverId, int modeIndex)
    {
        ReceiverId = receiverId;
        ModeIndex = modeIndex;
    }
}
