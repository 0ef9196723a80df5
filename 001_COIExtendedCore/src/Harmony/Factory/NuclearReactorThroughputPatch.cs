/*
 * Replaces the per-tick update of the fusion reactor prototype with a version that can turn up to
 * three units of water into steam each tick; all other nuclear reactors keep the game's own
 * update. CustomSimUpdate reads the reactor's private buffers, managers and heat counters by name.
 * It then works through the tick in order: it sets the state and ramps the power level, moves heat
 * through the reactor, exchanger and emergency cooler, and then handles meltdown and
 * notifications. At the end it writes the two heat counters back. For the parts this update does
 * not reimplement, it calls the reactor's private helpers by name.
 */
using System;
using System.Reflection;
using HarmonyLib;
using Mafi;
using Mafi.Core.Entities.Static;
using Mafi.Core.Environment;
using Mafi.Core.Factory.NuclearReactors;
using Mafi.Core.Notifications;
using Mafi.Core.Products;

namespace COIExtended.Core.Harmony.Factory
{
    [HarmonyPatch]
    [HarmonyPatchCategory("FusionReactorThroughput")]
    public static class NuclearReactorThroughputPatch
    {
        /// <summary>
        /// This is the upper bound on steam units per tick; the loop below stops sooner when heat,
        /// water or steam space runs out.
        /// </summary>
        private const int MAX_UNITS_PER_TICK = 3;

        [HarmonyTargetMethod]
        public static MethodBase TargetMethod()
        {
            // The update is first looked up under its explicit interface name, and the lookup
            // falls back to a method declared as SimUpdate.
            return AccessTools.Method(typeof(NuclearReactor), "Mafi.Core.Entities.IEntityWithSimUpdate.SimUpdate")
                ?? AccessTools.DeclaredMethod(typeof(NuclearReactor), "SimUpdate");
        }

        [HarmonyPrefix]
        public static bool Prefix(NuclearReactor __instance)
        {
            try
            {
                // Any reactor other than the fusion reactor returns true and runs the original
                // update.
                if (__instance.Prototype.Id != Ids.Buildings.FusionReactor)
                    return true;

                CustomSimUpdate(__instance);
                // Returning false skips the original update so the tick is not simulated twice.
                return false;
            }
            catch (Exception ex)
            {
                Log.Error($"[FusionReactorThroughput] Error in Prefix: {ex}");
                // After an exception, the original update runs for this tick.
                return true;
            }
        }

        private static void CustomSimUpdate(NuclearReactor reactor)
        {
            // These values are read once at the start. The exchanger and cooler heat are held as
            // locals until the end, while heat amount, state and power level are set through
            // properties as they change.
            var waterInBuffer = reactor.GetPrivateField<ProductBuffer>("m_waterInBuffer");
            var steamOutBuffer = reactor.GetPrivateField<ProductBuffer>("m_steamOutBuffer");
            var coolantInBuffer = reactor.GetPrivateField<ProductBuffer>("m_coolantInBuffer");
            var coolantOutBuffer = reactor.GetPrivateField<ProductBuffer>("m_coolantOutBuffer");
            var productsManager = reactor.GetPrivateField<Mafi.Core.Products.IProductsManager>("m_productsManager");
            var radiationManager = reactor.GetPrivateField<Mafi.Core.Environment.IRadiationManager>("m_radiationManager");
            int heatInExchanger = reactor.GetPrivateField<int>("m_heatInExchanger");
            int heatPerOutput = reactor.GetPrivateField<int>("m_heatPerOutput");
            int maxHeatInExchanger = reactor.GetPrivateField<int>("m_maxHeatInExchanger");
            int heatInEmergencyCooler = reactor.GetPrivateField<int>("m_heatInEmergencyCooler");
            NuclearReactorProto.EnrichmentStepData? enrichmentStepData = reactor.GetPrivateField<NuclearReactorProto.EnrichmentStepData?>("m_enrichmentStepData");

            // Determine current state
            NuclearReactor.State newState = default;
            // A disabled reactor becomes Broken or Inactive. A staffed, enabled reactor sends
            // outputs and leaves the state at its default for getTargetPowerAndSetState to decide.
            if (!reactor.IsEnabled)
            {
                newState = reactor.Maintenance.Status.IsBroken 
                    ? NuclearReactor.State.Broken 
                    : NuclearReactor.State.Inactive;
            }
            else if (reactor.CallStaticAs<bool>("IsMissingWorkers", reactor))
            {
                newState = NuclearReactor.State.MissingWorkers;
            }
            else
            {
                reactor.Call("trySendOutputs");
            }

            // Update power level
            object[] stateArgs = { newState };
            // The state goes in through an argument array and is read back from the first slot, so
            // a state set by the callee replaces the one computed above.
            Mafi.Percent targetPower = reactor.CallAs<Mafi.Percent>("getTargetPowerAndSetState", stateArgs);
            newState = (NuclearReactor.State)stateArgs[0];
            reactor.SetPrivateProperty("CurrentState", newState);

            if (reactor.CurrentPowerLevel != targetPower)
            {
                Mafi.Percent diff = targetPower - reactor.CurrentPowerLevel;
                // The power level moves toward the target by no more than the per-tick increase or
                // decrease limit, so a distant target takes several ticks to reach.
                Mafi.Percent destPower = reactor.CurrentPowerLevel + diff.Clamp(
                    -NuclearReactor.MAX_POWER_DECREASE_PER_TICK,
                    NuclearReactor.MAX_POWER_INCREASE_PER_TICK);
                reactor.SetPrivateProperty("CurrentPowerLevel", destPower);
            }

            // Handle heat and meltdown
            if (reactor.IsInMeltdown)
            {
                int meltdownHeat = reactor.HeatAmount;
                // In meltdown, heat rises by the power level applied to 100 and falls by a fixed
                // 100 per tick: at 50% power heat drops by 50, and at 100% it holds steady.
                meltdownHeat += reactor.CurrentPowerLevel.Apply(100);
                meltdownHeat -= 100;

                // Meltdown ends only once heat is used up and power has ramped down to zero, and
                // ending it also empties the emergency cooler.
                if (meltdownHeat <= 0 && !reactor.CurrentPowerLevel.IsPositive)
                {
                    meltdownHeat = 0;
                    heatInEmergencyCooler = 0;
                    reactor.SetPrivateProperty("IsInMeltdown", false);
                }

                reactor.SetPrivateProperty("HeatAmount", meltdownHeat);
            }
            else
            {
                int currentHeat = reactor.HeatAmount;
                
                // Generate heat and consume fuel
                if (reactor.CurrentPowerLevel.IsPositive)
                {
                    reactor.Call("generateHeatAndConsumeFuel");
                    // Heat is read again after the fuel step so that the transfer below uses the
                    // updated value.
                    currentHeat = reactor.HeatAmount;
                }
                else if (currentHeat > 0)
                {
                    // With no power, heat decays by 20 per tick and stops at zero: 35 becomes 15,
                    // then 0.
                    currentHeat = ((currentHeat >= 20) ? (currentHeat - 20) : 0);
                    reactor.SetPrivateProperty("HeatAmount", currentHeat);
                }

                // Transfer heat to exchanger
                if (heatInExchanger < maxHeatInExchanger)
                {
                    // A share of the heat, scaled by POWER_LEVEL_HEAT_CAPACITY, moves to the
                    // exchanger, and this happens only while the exchanger is below its maximum.
                    int heatTransfer = 100 * currentHeat / NuclearReactor.POWER_LEVEL_HEAT_CAPACITY;
                    heatInExchanger += heatTransfer;
                    currentHeat -= heatTransfer;
                    reactor.SetPrivateProperty("HeatAmount", currentHeat);
                }

                // Custom throughput logic: produce up to 3 units per tick
                int enrichmentDiv = enrichmentStepData?.SteamReductionDiv ?? 1;
                enrichmentDiv = Math.Max(enrichmentDiv, 1);
                // Each steam unit costs heatPerOutput times the enrichment divisor, and a missing
                // or non-positive divisor counts as 1. For example, heatPerOutput 10 with divisor
                // 2 costs 20 per unit, so 50 exchanger heat yields two units and leaves 10.
                int adjustedHeat = heatPerOutput * enrichmentDiv;

                for (int i = 0; i < MAX_UNITS_PER_TICK; i++)
                {
                    // Each unit needs enough exchanger heat, water on hand and room for steam, and
                    // the first failed check ends production for the tick. No steam is made during
                    // meltdown, because this loop sits in the non-meltdown branch.
                    if (heatInExchanger >= adjustedHeat && waterInBuffer.IsNotEmpty && !steamOutBuffer.IsFull)
                    {
                        heatInExchanger -= adjustedHeat;
                        waterInBuffer.RemoveExactly(Quantity.One);
                        // Each unit is reported to the products manager as one water destroyed and
                        // one steam created.
                        productsManager.ProductDestroyed(waterInBuffer.Product, Quantity.One, DestroyReason.Consumed);
                        steamOutBuffer.StoreExactly(Quantity.One);
                        productsManager.ProductCreated(steamOutBuffer.Product, Quantity.One, CreateReason.Production);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Handle emergency cooling
            if (reactor.HeatAmount > reactor.StartEmergencyCoolingAtHeat || reactor.IsInMeltdown)
            {
                if (heatInEmergencyCooler < maxHeatInExchanger)
                {
                    // The cooler takes up to the larger of the power level and 100%, applied to
                    // 100, limited by the heat present: 100 heat normally, or 150 at 150% power.
                    var emergencyCoolingCap = reactor.CurrentPowerLevel.Max(100.Percent()).Apply(100);
                    int heatToCool = Math.Min(reactor.HeatAmount, emergencyCoolingCap);
                    heatInEmergencyCooler += heatToCool;
                    int newHeat = reactor.HeatAmount - heatToCool;
                    reactor.SetPrivateProperty("HeatAmount", newHeat);
                }

                // Cooler heat turns into coolant at heatPerOutput per unit, without the enrichment
                // divisor. For example, 250 heat at 100 per unit allows two units, further limited
                // by coolant on hand and output space.
                int maxProduction = heatInEmergencyCooler / heatPerOutput;

                if (maxProduction >= 1)
                {
                    Quantity quantity = maxProduction.Quantity()
                        .Min(coolantInBuffer.Quantity)
                        .Min(coolantOutBuffer.UsableCapacity);
                    
                    if (quantity.IsPositive)
                    {
                        // Only the heat for units actually moved is removed, so any remainder
                        // smaller than one unit carries over.
                        heatInEmergencyCooler -= quantity.Value * heatPerOutput;
                        coolantInBuffer.RemoveExactly(quantity);
                        productsManager.ProductDestroyed(coolantInBuffer.Product, quantity, DestroyReason.Consumed);
                        coolantOutBuffer.StoreExactly(quantity);
                        productsManager.ProductCreated(coolantOutBuffer.Product, quantity, CreateReason.Production);
                    }
                }
            }
            else if (heatInEmergencyCooler > 0)
            {
                // Outside emergency cooling, the cooler sheds up to 100 heat per tick. That heat
                // goes back to the reactor only while power is positive and is otherwise dropped.
                int unheatAmount = Math.Min(heatInEmergencyCooler, 100);
                heatInEmergencyCooler -= unheatAmount;

                if (reactor.CurrentPowerLevel.IsPositive)
                {
                    int unheatedHeat = reactor.HeatAmount + unheatAmount;
                    reactor.SetPrivateProperty("HeatAmount", unheatedHeat);
                }
            }

            // Handle meltdown condition
            if (reactor.HeatAmount > reactor.MeltdownAtHeat)
            {
                if (reactor.IsInMeltdown)
                {
                    var meltdownEventRemaining = reactor.GetPrivateField<Mafi.Duration>("m_meltdownEventRemaining");
                    // While already in meltdown, the damage timer counts down one tick per update.
                    // When it runs out, damage is done and the timer restarts at
                    // MELTDOWN_OVERHEAT_DAMAGE_INTERVAL.
                    meltdownEventRemaining -= Mafi.Duration.OneTick;
                    
                    if (meltdownEventRemaining <= Mafi.Duration.Zero)
                    {
                        meltdownEventRemaining = NuclearReactor.MELTDOWN_OVERHEAT_DAMAGE_INTERVAL;
                        reactor.Call("doMeltdownDamage");
                    }

                    reactor.SetPrivateField("m_meltdownEventRemaining", meltdownEventRemaining);
                }
                else
                {
                    // The first tick above MeltdownAtHeat starts the meltdown instead of doing
                    // damage.
                    reactor.Call("startMeltdown");
                }

                // When the prototype allows it, a radiation leak is reported on every tick above
                // the threshold, not only when the meltdown starts.
                if (reactor.Prototype.LeakRadiationOnMeltdown)
                {
                    radiationManager.ReportReactorRadiationLeak();
                }
            }

            // Handle notifications
            var isInMeltdownNotif = reactor.GetPrivateField<EntityNotificator>("m_isInMeltdownNotif");
            var lacksMaintenanceNotif = reactor.GetPrivateField<EntityNotificator>("m_lacksMaintenanceNotif");
            // Both notificators get their condition every tick; the maintenance condition requires
            // the reactor to be out of meltdown and in the BrokenNotInteractable state.
            isInMeltdownNotif.NotifyIff(reactor.IsInMeltdown, reactor);
            lacksMaintenanceNotif.NotifyIff(!reactor.IsInMeltdown && reactor.CurrentState == NuclearReactor.State.BrokenNotInteractable, reactor);

            // Persist updated state
            reactor.SetPrivateField("m_heatInExchanger", heatInExchanger);
            // The exchanger and cooler heat for this tick are stored to the reactor here.
            reactor.SetPrivateField("m_heatInEmergencyCooler", heatInEmergencyCooler);
        }
    }
}
