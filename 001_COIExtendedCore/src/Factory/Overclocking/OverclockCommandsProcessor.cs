using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Serialization;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Input;

namespace COIExtended.Core.Factory.Overclocking
{
    /// <summary>
    /// Sets overclock rates, and saves them with the game: built once a game, it holds the game's
    /// rates, which OverclockManager reads.
    /// </summary>
    [GlobalDependency(RegistrationMode.AsEverything, false, false)]
    [GenerateSerializer]
    internal class OverclockCommandsProcessor : ICommandProcessor<OverclockSetOverclockSpeedCmd>
    {
        private readonly EntitiesManager m_entitiesManager;
        private Dict<EntityId, Percent> m_rates;

        public OverclockCommandsProcessor(EntitiesManager entitiesManager)
        {
            m_entitiesManager = entitiesManager;
            // Rates are kept by entity id, and the ids of an earlier game's machines are given
            // again, so that game's rates are forgotten.
            OverclockManager.OverclockDict.Clear();
            m_rates = OverclockManager.OverclockDict;
        }

        /// <summary>A loaded game's machines run at the rates saved with it.</summary>
        [InitAfterLoad(InitPriority.Normal)]
        private void initAfterLoad()
        {
            OverclockManager.OverclockDict.Clear();
            foreach (var rate in m_rates)
                OverclockManager.OverclockDict[rate.Key] = rate.Value;
            m_rates = OverclockManager.OverclockDict;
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
