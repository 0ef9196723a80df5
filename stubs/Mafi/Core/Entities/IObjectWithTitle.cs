// Stand-in for the game's entity interfaces (not the game's code).
namespace Mafi.Core.Entities
{
    public interface IObjectWithTitle
    {
    }
}
