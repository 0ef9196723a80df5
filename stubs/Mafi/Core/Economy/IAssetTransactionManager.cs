// Stand-in for the game (not the game's code): asset transactions.
namespace Mafi.Core.Economy
{
    public interface IAssetTransactionManager
    {
    }
}
