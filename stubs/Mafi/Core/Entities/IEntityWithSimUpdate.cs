// Stand-in for the game's interface of entities updated every simulation step (not the game's code).
namespace Mafi.Core.Entities
{
    public interface IEntityWithSimUpdate : IEntity
    {
        void SimUpdate();
    }
}
