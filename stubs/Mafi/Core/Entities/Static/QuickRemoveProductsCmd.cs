// Stand-in for the game's command that removes an entity's products for Unity (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Entities.Static
{
    public sealed class QuickRemoveProductsCmd : InputCommand
    {
        public readonly EntityId EntityId;

        public QuickRemoveProductsCmd(EntityId entityId) { EntityId = entityId; }
    }
}
