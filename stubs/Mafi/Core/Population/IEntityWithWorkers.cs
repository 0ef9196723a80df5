// Stand-in for the game's interface of entities with workers (not the game's code).
using Mafi.Core.Entities;

namespace Mafi.Core.Population
{
    public interface IEntityWithWorkers : IEntity
    {
        int WorkersNeeded { get; }

        /// <summary>Whether the entity had its workers when last asked (the game keeps it up to date).</summary>
        bool HasWorkersCached { get; set; }
    }
}
