// Stand-in for the game's processor of quick removes (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Entities.Static
{
    /// <summary>
    /// A missing entity, or one that is not IEntityWithQuickRemove, gives an error.
    /// GetQuickRemoveCost is never called.
    /// </summary>
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class QuickRemoveProductsCmdProcessor : ICommandProcessor<QuickRemoveProductsCmd>
    {
        private readonly EntitiesManager m_entitiesManager;

        public QuickRemoveProductsCmdProcessor(EntitiesManager entitiesManager)
        {
            m_entitiesManager = entitiesManager;
        }

        public void Invoke(QuickRemoveProductsCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.EntityId, out IEntityWithQuickRemove entity))
            {
                cmd.SetResultError($"No entity {cmd.EntityId} to remove products from.");
                return;
            }
            entity.QuickRemoveAllProducts();
            cmd.SetResultSuccess();
        }
    }
}
