// Stand-in for the game (not the game's code): ground water; the Tweaks window is handed it.
namespace Mafi.Core.Terrain
{
    public class GroundWaterManager
    {
    }
}
