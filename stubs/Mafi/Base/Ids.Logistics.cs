// Stand-in for the base game's ids (not the game's code): the base ids that Logistics reads.
using Mafi.Core.Prototypes;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class ToolbarCategories
        {
            public static readonly Proto.ID Transports = new Proto.ID("Transports");
        }
    }
}
