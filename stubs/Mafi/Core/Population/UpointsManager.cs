// Stand-in for the game (not the game's code): Unity points; the Tweaks window is handed it.
namespace Mafi.Core.Population
{
    public class UpointsManager
    {
    }
}
