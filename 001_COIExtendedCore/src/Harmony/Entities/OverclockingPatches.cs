/*
 * Changes the costs and speed a machine reports when that machine has an entry in
 * OverclockManager.OverclockDict, which is keyed by machine Id. Each postfix lets the game compute
 * its normal value first and returns early for machines without an entry. Otherwise it reads the
 * machine's rate from OverclockManager and replaces the result with a value derived from that
 * rate, pulled back into a valid range. The destroy postfix drops the entry so that later lookups
 * for the Id find nothing.
 */
using HarmonyLib;
using Mafi;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Entities;
using Mafi.Core.Maintenance;
using COIExtended.Core.Factory.Overclocking;

namespace COIExtended.Core.Harmony.Entities
{
    /// <summary>
    /// Harmony patches that adjust machine costs and performance based on an overclock rate.
    /// </summary>
    [HarmonyPatch]
    [HarmonyPatchCategory("OverclockingPatches")]
    public static class OverclockingPatches
    {
        /// <summary>
        /// Adjust computing required for overclocked machines.
        /// </summary>
        [HarmonyPatch(typeof(Mafi.Core.Factory.Machines.Machine), "Mafi.Core.Factory.ComputingPower.IComputingConsumingEntity.get_ComputingRequired")]
        [HarmonyPostfix]
        public static void ComputingRequiredPostfix(ref Mafi.Core.Factory.Machines.Machine __instance, ref Mafi.Computing __result)
        {
            // Machines without an overclock entry keep the value the game computed.
            if (!OverclockManager.OverclockDict.ContainsKey(__instance.Id))
                return;
            Mafi.Percent rate = OverclockManager.GetOverclockRate(__instance);
            // The original __result is not passed in, so it is replaced rather than scaled.
            __result = OverclockManager.GetNewComputingCost(__instance, rate);
            // A negative cost is raised to 1 TFlops rather than zero, and anything above
            // Computing.MaxValue is capped.
            if (__result < Mafi.Computing.Zero)
                __result = Mafi.ComputingExtensions.TFlops(1);
            else if (__result > Mafi.Computing.MaxValue)
                __result = Mafi.Computing.MaxValue;
        }

        /// <summary>
        /// Adjust power required for overclocked machines.
        /// </summary>
        [HarmonyPatch(typeof(Mafi.Core.Factory.Machines.Machine), "get_PowerRequired")]
        [HarmonyPostfix]
        public static void PowerRequiredPostfix(ref Mafi.Core.Factory.Machines.Machine __instance, ref Mafi.Electricity __result)
        {
            if (!OverclockManager.OverclockDict.ContainsKey(__instance.Id))
                return;
            Mafi.Percent rate = OverclockManager.GetOverclockRate(__instance);
            // Unlike the computing postfix, this one passes the original power figure in as the
            // base for the new cost.
            __result = OverclockManager.GetNewPowerCost(__instance, rate, __result);
            // A negative result becomes 1 kW, and values above Electricity.MaxValue are capped.
            if (__result < Mafi.Electricity.Zero)
                __result = Mafi.ElectricityExtensions.Kw(1);
            else if (__result > Mafi.Electricity.MaxValue)
                __result = Mafi.Electricity.MaxValue;
        }

        /// <summary>
        /// Adjust maintenance costs for overclocked machines.
        /// </summary>
        [HarmonyPatch(typeof(Mafi.Core.Factory.Machines.Machine), "Mafi.Core.Maintenance.IMaintainedEntity.get_MaintenanceCosts")]
        [HarmonyPostfix]
        public static void MaintenanceCostsPostfix(ref Mafi.Core.Factory.Machines.Machine __instance, ref MaintenanceCosts __result)
        {
            if (!OverclockManager.OverclockDict.ContainsKey(__instance.Id))
                return;
            Mafi.Percent rate = OverclockManager.GetOverclockRate(__instance);
            // The manager returns a scale factor rather than a cost. It is applied to the
            // prototype's base maintenance, not to __result, so repeated reads do not compound.
            Mafi.Percent scale = OverclockManager.GetNewMaintenanceCost(__instance, rate);
            MaintenanceCosts originalCosts = __instance.Prototype.Costs.Maintenance;
            // The monthly amount and the maximum monthly amount scale by the same factor; for
            // example, a 150% scale turns 2 per month into 3.
            Mafi.PartialQuantity newMaintenance = originalCosts.MaintenancePerMonth.ScaledBy(scale);
            Mafi.PartialQuantity newMaxMaintenance = originalCosts.MaxMaintenancePerMonth.ScaledBy(scale);
            // Clamp values to the valid quantity range
            if (newMaintenance < Mafi.PartialQuantity.Zero)
                newMaintenance = Mafi.PartialQuantity.Zero;
            else if (newMaintenance > Mafi.PartialQuantity.MaxValue)
                newMaintenance = Mafi.PartialQuantity.MaxValue;

            // The maximum is clamped on its own and is not tied to the clamped monthly value.
            if (newMaxMaintenance < Mafi.PartialQuantity.Zero)
                newMaxMaintenance = Mafi.PartialQuantity.Zero;
            else if (newMaxMaintenance > Mafi.PartialQuantity.MaxValue)
                newMaxMaintenance = Mafi.PartialQuantity.MaxValue;
            // Product, extra buffer duration and initial maintenance boost are copied unchanged
            // from the prototype.
            __result = new MaintenanceCosts(
                originalCosts.Product,
                newMaintenance,
                newMaxMaintenance,
                originalCosts.ExtraBufferDuration,
                originalCosts.InitialMaintenanceBoost
            );
        }

        /// <summary>
        /// Adjust required workers for overclocked machines.
        /// </summary>
        [HarmonyPatch(typeof(Mafi.Core.Factory.Machines.Machine), "Mafi.Core.Population.IEntityWithWorkers.get_WorkersNeeded")]
        [HarmonyPostfix]
        public static void WorkersNeededPostfix(ref Mafi.Core.Factory.Machines.Machine __instance, ref int __result)
        {
            if (!OverclockManager.OverclockDict.ContainsKey(__instance.Id))
                return;
            Mafi.Percent rate = OverclockManager.GetOverclockRate(__instance);
            // The manager's value for this rate replaces the worker count outright.
            __result = OverclockManager.GetNewWorkerCost(__instance, rate);
            // If the prototype needs workers, the count never drops below one; a prototype with
            // zero workers keeps whatever the manager returned.
            if (__result <= 0 && __instance.Prototype.Costs.Workers != 0)
                __result = 1;
        }

        /// <summary>
        /// Apply the overclock rate as the machine's speed factor.
        /// </summary>
        [HarmonyPatch(typeof(Mafi.Core.Factory.Machines.Machine), "get_SpeedFactor")]
        [HarmonyPostfix]
        public static void SpeedFactorPostfix(ref Mafi.Core.Factory.Machines.Machine __instance, ref Mafi.Percent __result)
        {
            if (!OverclockManager.OverclockDict.ContainsKey(__instance.Id))
                return;
            Mafi.Percent rate = OverclockManager.GetOverclockRate(__instance);
            // The game's computed speed factor is discarded, and the rate is used as the speed
            // factor directly.
            __result = rate;
            // A zero or negative rate reports 100% instead.
            if (__result.IsNotPositive)
                __result = Mafi.Percent.Hundred;
        }

        /// <summary>
        /// Remove overclock dictionary entry when a machine is destroyed.
        /// </summary>
        [HarmonyPatch(typeof(Mafi.Core.Factory.Machines.Machine), "OnDestroy")]
        [HarmonyPostfix]
        public static void OnDestroyPostfix(ref Mafi.Core.Factory.Machines.Machine __instance)
        {
            if (!OverclockManager.OverclockDict.ContainsKey(__instance.Id))
                return;
            // The entry is removed so the dictionary does not keep Ids of destroyed machines.
            OverclockManager.TryRemoveEntity(__instance);
        }
    }
}
