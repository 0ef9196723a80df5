// Stand-in for the game's command that empties the buffers no recipe of a machine uses (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Factory.Machines
{
    public sealed class ClearUnusedMachineBuffersCmd : InputCommand
    {
        public readonly EntityId MachineId;

        public ClearUnusedMachineBuffersCmd(EntityId machineId) { MachineId = machineId; }
    }
}
