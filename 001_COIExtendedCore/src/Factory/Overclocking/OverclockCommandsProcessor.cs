using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Input;

namespace COIExtended.Core.Factory.Overclocking
{
    [GlobalDependency(RegistrationMode.AsEverything, false, false)]
    internal class OverclockCommandsProcessor : ICommandProcessor<OverclockSetOverclockSpeedCmd>
    {
        private readonly EntitiesManager m_entitiesManager;

        public OverclockCommandsProcessor(EntitiesManager entitiesManager)
        {
            m_entitiesManager = entitiesManager;
            // Built once a game: rates are kept by entity id, and the ids of an earlier game's machines
            // are given again, so that game's rates are forgotten.
            OverclockManager.OverclockDict.Clear();
        }

        public void Invoke(OverclockSetOverclockSpeedCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.MachineId, out Machine machine))
            {
                cmd.SetResultError($"Machine '{cmd.MachineId}' was not found.");
                return;
            }
            if (OverclockManager.TrySetOverclockRate(machine, cmd.OverclockRate, out string message))
            {
                Log.Info(message);
                cmd.SetResultSuccess();
            }
            else
            {
                Log.Warning(message);
                cmd.SetResultError(message);
            }
        }
    }
}
