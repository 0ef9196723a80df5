// Stand-in for the game's entities whose truck logistics the player sets (not the game's code).
namespace Mafi.Core.Entities
{
    public interface IEntityWithLogisticsControl : IEntity
    {
        EntityLogisticsMode LogisticsInputMode { get; }
        EntityLogisticsMode LogisticsOutputMode { get; }
        void SetLogisticsInputMode(EntityLogisticsMode mode);
        void SetLogisticsOutputMode(EntityLogisticsMode mode);
    }
}
