// Stand-in for the game (not the game's code): mining designations; the Tweaks window is handed it.
namespace Mafi.Core.Terrain.Designation
{
    public class TerrainMiningManager
    {
    }
}
