// Stand-in for the game's core ids (not the game's code): the core ids that Logistics reads.
using Mafi.Core.Prototypes;

namespace Mafi.Core
{
    public static partial class IdsCore
    {
        public static partial class Notifications
        {
            public static readonly Proto.ID RoadHasInvalidConnection = new Proto.ID("RoadHasInvalidConnection");
        }

        public static partial class TerrainTileSurfaces
        {
            public static readonly Proto.ID DefaultConcrete = new Proto.ID("DefaultConcrete");
        }

        public static partial class UpointsCategories
        {
            public static readonly Proto.ID QuickRemove = new Proto.ID("QuickRemove");
        }
    }
}
