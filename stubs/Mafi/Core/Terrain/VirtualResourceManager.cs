// Stand-in for the game (not the game's code): virtual resources; the Tweaks window is handed it.
namespace Mafi.Core.Terrain
{
    public class VirtualResourceManager
    {
    }
}
