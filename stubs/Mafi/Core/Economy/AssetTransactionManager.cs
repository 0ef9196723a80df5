// Stand-in for the game (not the game's code): asset transactions; the Tweaks window is handed it.
namespace Mafi.Core.Economy
{
    public class AssetTransactionManager : IAssetTransactionManager
    {
    }
}
