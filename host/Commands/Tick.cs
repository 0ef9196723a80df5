// The host's simulation steps: each step the entities update, then the per-step handlers run,
// then the calendar counts the step (and a new day starts every Duration.OneDay steps).
using System;
using System.Linq;
using Mafi.Core.Entities;
using Mafi.Core.Simulation;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("tick", "tick [n]", "n simulation steps; the calendar's day passes as in the game")]
        private void tick(string[] args, string rest)
        {
            int steps = args.Length > 0 ? int.Parse(args[0]) : 1;
            var sim = Resolver.Resolve<SimLoopEvents>();
            var calendar = Resolver.Resolve<Calendar>();
            for (int i = 0; i < steps; i++)
            {
                sim.AdvanceStep();
                foreach (IEntityWithSimUpdate entity in Resolver.Resolve<EntitiesManager>().GetAllEntitiesOfType<IEntityWithSimUpdate>().ToArray())
                    entity.SimUpdate();
                sim.InvokeUpdate();
                calendar.OnSimStep();
            }
            Console.WriteLine($"Step {sim.CurrentStep}, day {calendar.CurrentDay}.");
        }
    }
}
