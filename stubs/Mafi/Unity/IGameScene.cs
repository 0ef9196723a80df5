// Stand-in for the game's scenes (not the game's code): the scene the game shows (main menu, game).
namespace Mafi.Unity
{
    public interface IGameScene
    {
    }
}
