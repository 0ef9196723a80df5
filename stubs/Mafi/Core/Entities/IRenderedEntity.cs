// Stand-in for the game's interface of entities drawn on the map (not the game's code).
namespace Mafi.Core.Entities
{
    public interface IRenderedEntity : IEntity
    {
    }
}
