// Stand-in for the game's command that moves a recipe of a machine in its list (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Factory.Machines
{
    public sealed class ReorderRecipeCmd : InputCommand
    {
        public readonly EntityId MachineId;
        public readonly int OldIndex;
        public readonly int NewIndex;

        public ReorderRecipeCmd(EntityId machineId, int oldIndex, int newIndex)
        {
            MachineId = machineId;
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }
    }
}
