// Stand-in for the game's UI (not the game's code): UI that can be rebuilt while the game runs.
namespace Mafi.Unity
{
    public interface IHotReloadUi
    {
        void DisposeForHotReload();
    }
}
