// Stand-in for the game's forestry commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;
using Mafi.Core.Terrain;

namespace Mafi.Core.Buildings.Forestry
{
    public class ForestryTowerAreaChangeCmd : InputCommand
    {
        public readonly EntityId TowerId;
        public readonly PolygonTerrainArea2i NewArea;

        public ForestryTowerAreaChangeCmd(EntityId towerId, PolygonTerrainArea2i newArea)
        {
            TowerId = towerId;
            NewArea = newArea;
        }

        public override string ToString() => $"ForestryTowerAreaChangeCmd(#{TowerId}, {NewArea})";
    }
}
