// Stand-in for the game's computing (not the game's code).
namespace Mafi.Core.Factory.ComputingPower
{
    public interface IComputingManager
    {
    }
}
