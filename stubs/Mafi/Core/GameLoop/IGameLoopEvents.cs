// Stand-in for the game's frame events (not the game's code).
namespace Mafi.Core.GameLoop
{
    public interface IGameLoopEvents
    {
        GameLoopEvent<GameTime> RenderUpdate { get; }
    }
}
