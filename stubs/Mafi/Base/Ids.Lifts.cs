// Stand-in for the base game's ids (not the game's code): a base lift for conveyors.
using Mafi.Core.Entities.Static;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class Buildings
        {
            public static readonly StaticEntityProto.ID LiftFlat = new StaticEntityProto.ID("LiftFlat");
        }
    }
}
