// Stand-in for the game's command that boosts a machine or stops its boost (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Factory.Machines
{
    public sealed class MachineBoostToggleCmd : InputCommand
    {
        public readonly EntityId MachineId;

        public MachineBoostToggleCmd(EntityId machineId) { MachineId = machineId; }
    }
}
