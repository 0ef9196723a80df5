// Stand-in for the game (not the game's code): terrain physics; the Tweaks window is handed it.
namespace Mafi.Core.Terrain.Physics
{
    public class TerrainPhysicsSimulator : ITerrainPhysicsSimulator
    {
    }
}
