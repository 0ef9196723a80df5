// Stand-in for the game's workers (not the game's code): the stand-in game has every worker an
// entity needs.
namespace Mafi.Core.Population
{
    public static class EntityWithWorkersExtensions
    {
        public static bool IsMissingWorkers(this IEntityWithWorkers entity) => false;
    }
}
