// Stand-in for the game's prototypes (not the game's code): a forestry tower and its area limits.
using Mafi.Core.Entities;

namespace Mafi.Core.Buildings.Forestry
{
    public class ForestryTowerProto : EntityProto
    {
        public readonly AreaData Area;

        public ForestryTowerProto(ID id, Str strings, AreaData area) : base(id, strings)
        {
            Area = area;
        }

        /// <summary>The area a new tower manages, and the longest edge it may get.</summary>
        public class AreaData
        {
            public readonly RelTile1i InitialSize;
            public readonly RelTile1i MaxAreaEdgeSize;

            public AreaData(RelTile1i initialSize, RelTile1i maxAreaEdgeSize)
            {
                InitialSize = initialSize;
                MaxAreaEdgeSize = maxAreaEdgeSize;
            }
        }
    }
}
