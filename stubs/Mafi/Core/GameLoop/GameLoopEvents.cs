// Stand-in for the game's frame events (not the game's code).
namespace Mafi.Core.GameLoop
{
    public class GameLoopEvents : IGameLoopEvents
    {
        public GameLoopEvent<GameTime> RenderUpdate { get; } = new GameLoopEvent<GameTime>();
    }
}
