// Stand-in for the game (not the game's code): the trees; the Tweaks window is handed it.
namespace Mafi.Core.Terrain.Trees
{
    public class TreesManager
    {
    }
}
