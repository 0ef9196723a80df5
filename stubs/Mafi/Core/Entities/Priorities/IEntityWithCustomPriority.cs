// Stand-in for the game's entities (not the game's code): an entity with import and export priorities.
namespace Mafi.Core.Entities.Priorities
{
    public interface IEntityWithCustomPriority : IEntity
    {
    }
}
