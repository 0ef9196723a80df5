// Stand-in for the game's entities (not the game's code): an entity with one priority for all it needs.
namespace Mafi.Core.Entities.Priorities
{
    public interface IEntityWithGeneralPriority : IEntity
    {
        int GeneralPriority { get; }
    }
}
