// Stand-in for the base game's ids (not the game's code): the base ids of the forestry and vehicles Tweaks works on.
using Mafi.Core.Entities.Static;
using Mafi.Core.Prototypes;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class Buildings
        {
            public static readonly StaticEntityProto.ID ForestryTower = new StaticEntityProto.ID("ForestryTower");
        }

        public static partial class Trees
        {
            public static readonly Proto.ID Fir = new Proto.ID("TreeFir");
            public static readonly Proto.ID PlantingGroup = new Proto.ID("TreePlantingGroupFir");
        }
    }
}
