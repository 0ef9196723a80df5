// Stand-in for the game (not the game's code): instant building.
namespace Mafi.Core.Utils
{
    public interface IInstaBuildManager
    {
    }
}
