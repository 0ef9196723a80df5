// Stand-in for the game's core ids (not the game's code): the core ids that StoragePlus reads.
using Mafi.Core.Research;

namespace Mafi.Core
{
    public static partial class IdsCore
    {
        public static partial class Technology
        {
            public static readonly TechnologyProto.ID CustomRoutes = new TechnologyProto.ID("CustomRoutes");
        }
    }
}
