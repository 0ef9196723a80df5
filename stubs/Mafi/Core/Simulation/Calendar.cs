// Stand-in for the game's calendar (not the game's code): a day passes every Duration.OneDay
// steps (30 days make Duration.OneMonth).
using Mafi.Serialization;

namespace Mafi.Core.Simulation
{
    [GenerateSerializer]
    public class Calendar : ICalendar
    {
        private readonly Event m_newDay = new Event();
        private int m_stepsInDay;

        public int CurrentDay { get; private set; }
        public IEvent NewDay => m_newDay;

        /// <summary>Counts one simulation step; raises NewDay when a day has passed.</summary>
        public void OnSimStep()
        {
            if (++m_stepsInDay < Duration.OneDay.Ticks)
                return;
            m_stepsInDay = 0;
            CurrentDay++;
            m_newDay.Invoke();
        }
    }
}
