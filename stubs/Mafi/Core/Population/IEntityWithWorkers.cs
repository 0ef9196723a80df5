// Stand-in for the game's interface of entities with workers (not the game's code).
using Mafi.Core.Entities;

namespace Mafi.Core.Population
{
    public interface IEntityWithWorkers : IEntity
    {
        int WorkersNeeded { get; }
    }
}
