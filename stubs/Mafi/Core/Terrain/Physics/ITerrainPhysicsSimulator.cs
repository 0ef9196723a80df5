// Stand-in for the game (not the game's code): terrain physics.
namespace Mafi.Core.Terrain.Physics
{
    public interface ITerrainPhysicsSimulator
    {
    }
}
