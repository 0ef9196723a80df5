// Stand-in for the game's calendar (not the game's code).
namespace Mafi.Core.Simulation
{
    public interface ICalendar
    {
        /// <summary>Days passed since the game started.</summary>
        int CurrentDay { get; }
        IEvent NewDay { get; }
    }
}
