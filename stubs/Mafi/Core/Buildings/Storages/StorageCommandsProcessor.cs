// Stand-in for the game's storage commands (not the game's code): runs them on the storage they name.
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Buildings.Storages
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class StorageCommandsProcessor : ICommandProcessor<StorageClearProductCmd>, ICommandProcessor<StorageQuickRemoveProductCmd>
    {
        private readonly EntitiesManager m_entitiesManager;

        public StorageCommandsProcessor(EntitiesManager entitiesManager)
        {
            m_entitiesManager = entitiesManager;
        }

        public void Invoke(StorageClearProductCmd cmd)
        {
            if (m_entitiesManager.TryGetEntity(cmd.StorageId, out Storage storage))
                storage.ClearProduct();
            cmd.SetResultSuccess();
        }

        public void Invoke(StorageQuickRemoveProductCmd cmd)
        {
            if (m_entitiesManager.TryGetEntity(cmd.StorageId, out Storage storage))
                storage.QuickRemoveProduct();
            cmd.SetResultSuccess();
        }
    }
}
