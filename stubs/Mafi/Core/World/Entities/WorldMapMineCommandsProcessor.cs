// Stand-in for the game's processor of world map mine commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.World.Entities
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class WorldMapMineCommandsProcessor : ICommandProcessor<SetShiftsCountForMineCmd>
    {
        private readonly EntitiesManager m_entitiesManager;

        public WorldMapMineCommandsProcessor(EntitiesManager entitiesManager)
        {
            m_entitiesManager = entitiesManager;
        }

        public void Invoke(SetShiftsCountForMineCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.MineId, out WorldMapMine mine) || cmd.ShiftsCount < 0 || cmd.ShiftsCount > mine.MaxProductionSteps)
            {
                cmd.SetResultError($"No mine {cmd.MineId} or no level {cmd.ShiftsCount}.");
                return;
            }
            mine.ProductionStep = cmd.ShiftsCount;
            cmd.SetResultSuccess();
        }
    }
}
