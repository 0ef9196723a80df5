// Stand-in for the game's forestry (not the game's code): carries out the towers' commands.
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Buildings.Forestry
{
    public class ForestryTowersManager : ICommandProcessor<ForestryTowerSetCutPercentageCmd>, ICommandProcessor<ForestryTowerAreaChangeCmd>
    {
        private readonly EntitiesManager m_entitiesManager;

        public ForestryTowersManager(EntitiesManager entitiesManager)
        {
            m_entitiesManager = entitiesManager;
        }

        public void Invoke(ForestryTowerSetCutPercentageCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.TowerId, out ForestryTower tower))
            {
                cmd.SetResultError($"No forestry tower #{cmd.TowerId}.");
                return;
            }
            tower.TargetHarvestPercent = cmd.CutAt;
            cmd.SetResultSuccess();
        }

        public void Invoke(ForestryTowerAreaChangeCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.TowerId, out ForestryTower tower))
            {
                cmd.SetResultError($"No forestry tower #{cmd.TowerId}.");
                return;
            }
            tower.Area = cmd.NewArea;
            cmd.SetResultSuccess();
        }
    }
}
