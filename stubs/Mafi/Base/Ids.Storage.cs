// Stand-in for the base game's ids (not the game's code): the base storages.
using Mafi.Core.Entities.Static;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class Buildings
        {
            public static readonly StaticEntityProto.ID StorageLoose = new StaticEntityProto.ID("StorageLoose");
            public static readonly StaticEntityProto.ID StorageUnit = new StaticEntityProto.ID("StorageUnit");
        }
    }
}
