// Stand-in for the game's entity views (not the game's code): makes the view of an entity.
namespace Mafi.Unity.Entities
{
    public interface IEntityMbFactory<in TEntity>
    {
        EntityMb Create(TEntity entity);
    }
}
