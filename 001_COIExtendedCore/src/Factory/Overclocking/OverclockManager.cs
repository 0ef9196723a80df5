using Mafi;
using Mafi.Collections;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Machines;

namespace COIExtended.Core.Factory.Overclocking
{
    /// <summary>
    /// Holds the overclock rate of each machine that runs at another rate than 100% and works out
    /// what the rate costs. OverclockingPatches reads it in the machine's getters; a machine without
    /// an entry runs as the game made it.
    /// </summary>
    public static class OverclockManager
    {
        public static readonly Percent MIN_OVERCLOCK_RATE = 10.Percent();
        public static readonly Percent MAX_OVERCLOCK_RATE = 300.Percent();

        /// <summary>
        /// Rates by machine id. A machine set back to 100% is removed, so an entry always means a
        /// changed machine.
        /// </summary>
        public static readonly Dict<EntityId, Percent> OverclockDict = new Dict<EntityId, Percent>();

        public static Percent GetOverclockRate(Machine machine)
        {
            return machine != null && OverclockDict.TryGetValue(machine.Id, out Percent rate) ? rate : Percent.Hundred;
        }

        /// <summary>
        /// Sets the machine's rate; a rate outside MIN_OVERCLOCK_RATE to MAX_OVERCLOCK_RATE is
        /// refused and changes nothing.
        /// </summary>
        public static bool TrySetOverclockRate(Machine machine, Percent rate, out string message)
        {
            if (machine == null)
            {
                message = "No machine to overclock.";
                return false;
            }
            if (rate < MIN_OVERCLOCK_RATE || rate > MAX_OVERCLOCK_RATE)
            {
                message = $"Overclock rate {rate} of {machine.Prototype.Id} ({machine.Id}) is outside {MIN_OVERCLOCK_RATE} to {MAX_OVERCLOCK_RATE}.";
                return false;
            }
            if (rate == Percent.Hundred)
                OverclockDict.Remove(machine.Id);
            else
                OverclockDict[machine.Id] = rate;
            message = $"Overclock rate of {machine.Prototype.Id} ({machine.Id}) set to {rate}.";
            return true;
        }

        public static bool TryRemoveEntity(Machine machine)
        {
            return machine != null && OverclockDict.Remove(machine.Id);
        }

        /// <summary>
        /// Computing follows the rate linearly from the prototype's need: 200% needs twice as much.
        /// </summary>
        public static Computing GetNewComputingCost(Machine machine, Percent rate)
        {
            return machine.Prototype.ComputingConsumed.ScaledBy(rate);
        }

        /// <summary>
        /// Power grows with the square of the rate, so running faster costs more power per product
        /// and running slower saves some: 200% needs four times the power, 50% a quarter.
        /// </summary>
        public static Electricity GetNewPowerCost(Machine machine, Percent rate, Electricity basePower)
        {
            return basePower.ScaledBy(rate).ScaledBy(rate);
        }

        /// <summary>
        /// The share of the prototype's maintenance that the machine needs: the rate itself.
        /// </summary>
        public static Percent GetNewMaintenanceCost(Machine machine, Percent rate)
        {
            return rate;
        }

        /// <summary>
        /// Workers follow the rate linearly from the prototype's need, rounded.
        /// </summary>
        public static int GetNewWorkerCost(Machine machine, Percent rate)
        {
            return rate.Apply(machine.Prototype.Costs.Workers);
        }
    }
}
