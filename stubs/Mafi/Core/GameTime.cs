// Stand-in for the game's frame time (not the game's code): whether the game is paused.
namespace Mafi.Core
{
    public readonly struct GameTime
    {
        public readonly bool IsGamePaused;

        public GameTime(bool isGamePaused) { IsGamePaused = isGamePaused; }
    }
}
