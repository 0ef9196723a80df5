// Stand-in for the game's tutorial reset (not the game's code).
namespace Mafi.Unity.InputControl.Messages
{
    public interface ITutorialProgressCleaner
    {
        void ClearTutorialProgress();
    }
}
