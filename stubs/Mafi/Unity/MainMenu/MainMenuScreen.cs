// Stand-in for the game's main menu (not the game's code): the new game window's controller that
// its new game button opens.
namespace Mafi.Unity.MainMenu
{
    public class MainMenuScreen
    {
        private object m_newGameWindow;

        private void handleNewGame() { }
    }
}
