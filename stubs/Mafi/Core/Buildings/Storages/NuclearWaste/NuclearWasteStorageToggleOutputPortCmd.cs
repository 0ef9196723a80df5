// Stand-in for the game's storage commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Buildings.Storages.NuclearWaste
{
    public class NuclearWasteStorageToggleOutputPortCmd : InputCommand
    {
        public readonly EntityId StorageId;

        public NuclearWasteStorageToggleOutputPortCmd(Storage storage) { StorageId = storage.Id; }
    }
}
