// Stand-in for the game's entity views (not the game's code): the view of an entity in the scene.
namespace Mafi.Unity.Entities
{
    public interface IEntityMb
    {
    }

    public interface IDestroyableEntityMb : IEntityMb
    {
    }

    public interface IEntityMbWithSyncUpdate : IEntityMb
    {
        void SyncUpdate(Mafi.Core.GameTime time);
    }
}
