// Stand-in for the game's simulation (not the game's code): the current step and the per-step event.
namespace Mafi.Core.Simulation
{
    public interface ISimLoopEvents
    {
        SimStep CurrentStep { get; }
        bool IsSimPaused { get; }
        int SimSpeedMult { get; }
        /// <summary>Raised once a simulation step, after the entities' own updates.</summary>
        IEvent Update { get; }
    }
}
