// Stand-in for the game's input commands (not the game's code).
namespace Mafi.Core.Input
{
    /// <summary>Takes the player's commands to the simulation.</summary>
    public interface IInputScheduler
    {
        void ScheduleInputCmd<T>(T cmd) where T : InputCommand;
    }
}
