// Stand-in for the game's entities whose products can be removed for Unity (not the game's code).
using Mafi.Core.Entities;

namespace Mafi.Core.Entities.Static
{
    public interface IEntityWithQuickRemove : IEntity
    {
        Upoints GetQuickRemoveCost(out bool canAfford);
        void QuickRemoveAllProducts();
    }
}
