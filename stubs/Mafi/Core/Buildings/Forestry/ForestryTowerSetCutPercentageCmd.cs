// Stand-in for the game's forestry commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Buildings.Forestry
{
    public class ForestryTowerSetCutPercentageCmd : InputCommand
    {
        public readonly EntityId TowerId;
        public readonly Percent CutAt;

        public ForestryTowerSetCutPercentageCmd(ForestryTower tower, Percent cutAt)
        {
            TowerId = tower.Id;
            CutAt = cutAt;
        }

        public override string ToString() => $"ForestryTowerSetCutPercentageCmd(#{TowerId}, {CutAt})";
    }
}
