// Stand-in for the game's storage commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Buildings.Storages
{
    public class StorageQuickRemoveProductCmd : InputCommand
    {
        public readonly EntityId StorageId;

        public StorageQuickRemoveProductCmd(Storage storage) { StorageId = storage.Id; }
    }
}
