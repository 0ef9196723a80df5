// Stand-in for the game's unlocking tree (not the game's code): one thing a research node unlocks.
namespace Mafi.Core.UnlockingTree
{
    public interface IUnlockNodeUnit
    {
    }
}
