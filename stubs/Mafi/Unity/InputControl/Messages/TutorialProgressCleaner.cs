// Stand-in for the game's tutorial reset (not the game's code): the one the settings window is given.
namespace Mafi.Unity.InputControl.Messages
{
    public class TutorialProgressCleaner : ITutorialProgressCleaner
    {
        public void ClearTutorialProgress() { }
    }
}
