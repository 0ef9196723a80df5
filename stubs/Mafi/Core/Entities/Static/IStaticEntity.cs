// Stand-in for the game's interface of entities placed on the map (not the game's code).
namespace Mafi.Core.Entities.Static
{
    public interface IStaticEntity : IEntity
    {
    }
}
