// Stand-in for the game's interface of entities whose settings can be copied (not the game's code).
namespace Mafi.Core.Entities
{
    public interface IEntityWithCloneableConfig : IEntity
    {
        void AddToConfig(EntityConfigData data);
        void ApplyConfig(EntityConfigData data);
    }
}
