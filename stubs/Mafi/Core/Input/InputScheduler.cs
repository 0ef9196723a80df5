// Stand-in for the game's input commands (not the game's code): each command goes to its processor
// at once, as the next simulation step would take it, and is kept so the host can show it.
using System.Collections.Generic;

namespace Mafi.Core.Input
{
    public class InputScheduler : IInputScheduler
    {
        private readonly DependencyResolver m_resolver;

        /// <summary>Every command scheduled so far, oldest first.</summary>
        public readonly List<object> ScheduledCommands = new List<object>();

        public InputScheduler(DependencyResolver resolver)
        {
            m_resolver = resolver;
        }

        public void ScheduleInputCmd<T>(T cmd) where T : InputCommand
        {
            ScheduledCommands.Add(cmd);
            if (m_resolver.TryResolve(out ICommandProcessor<T> processor))
                processor.Invoke(cmd);
        }
    }
}
