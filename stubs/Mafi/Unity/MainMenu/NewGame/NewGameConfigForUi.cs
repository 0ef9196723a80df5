// Stand-in for the game's new-game settings being edited (not the game's code).
namespace Mafi.Unity.MainMenu.NewGame
{
    public class NewGameConfigForUi
    {
    }
}
