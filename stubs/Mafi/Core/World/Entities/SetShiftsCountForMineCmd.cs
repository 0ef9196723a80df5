// Stand-in for the game's command that sets a world map mine's production level (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.World.Entities
{
    public sealed class SetShiftsCountForMineCmd : InputCommand
    {
        public readonly EntityId MineId;
        public readonly int ShiftsCount;

        public SetShiftsCountForMineCmd(EntityId mineId, int shiftsCount)
        {
            MineId = mineId;
            ShiftsCount = shiftsCount;
        }
    }
}
