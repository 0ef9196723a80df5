// Stand-in for the game's simulation (not the game's code): the host's tick advances it one step
// at a time.
using Mafi.Core.Input;
using Mafi.Serialization;

namespace Mafi.Core.Simulation
{
    [GenerateSerializer]
    public class SimLoopEvents : ISimLoopEvents, ICommandProcessor<GameSpeedChangeCmd>
    {
        private readonly Event m_update = new Event();

        public SimStep CurrentStep { get; private set; }
        public bool IsSimPaused { get; set; }
        public int SimSpeedMult { get; set; } = 1;
        public IEvent Update => m_update;

        /// <summary>Starts the next step.</summary>
        public void AdvanceStep() => CurrentStep = new SimStep(CurrentStep.Value + 1);

        /// <summary>Ends the step: calls the Update handlers.</summary>
        public void InvokeUpdate() => m_update.Invoke();

        public void Invoke(GameSpeedChangeCmd cmd)
        {
            SimSpeedMult = cmd.NewSpeedMult;
            cmd.SetResultSuccess();
        }
    }
}
