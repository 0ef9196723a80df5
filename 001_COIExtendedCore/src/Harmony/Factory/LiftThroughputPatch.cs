using HarmonyLib;
using Mafi;
using Mafi.Core.Factory.Lifts;

namespace COIExtended.Core.Harmony.Factory
{
    /// <summary>
    /// Harmony patch that makes lift throughput limited by flow rate rather than buffer size.
    /// Lifts can now throughput at large conveyor amounts if delays are set.
    /// </summary>
    [HarmonyPatch]
    [HarmonyPatchCategory("LiftThroughputPatch")]
    public static class LiftThroughputPatch 
    {
        /// <summary>
        /// Replaces recomputeBufferSizeAndDelay with a flow-based computation.
        /// </summary>
        [HarmonyPatch(typeof(Lift), "recomputeBufferSizeAndDelay")]
        [HarmonyPrefix]
        public static bool Prefix(
            Lift __instance,
            LiftProto ___m_proto,
            ref Percent ___m_animationSpeed,
            ref Duration ___m_delay)
        {
            // Calculate min throughput from connected ports
            // If there are less then 2x lifts with delay 1, delays are needed for t3 updated conveyor throughput ( from 5 to 10 )
            // This ensures animations remain smooth even at high throughput
            var ports = __instance.Ports;
            // MaxValue is a sentinel meaning no connected port has been seen yet.
            PartialQuantity minThroughput = PartialQuantity.MaxValue;

            foreach (var port in ports)
            {
                if (port.IsConnected)
                {
                    // The slowest connected port limits the lift.
                    minThroughput = minThroughput.Min(port.GetMaxThroughputPerTick());
                }
            }

            // If no ports are connected, set throughput to zero
            if (minThroughput == PartialQuantity.MaxValue)
            {
                // With zero throughput the buffer size below also comes out as zero.
                minThroughput = PartialQuantity.Zero;
            }

            // Calculate animation speed multiplier based on throughput
            // Maintains visual smoothness for high-throughput conveyors
            int timeScale;
            // The speed multiplier climbs in steps with throughput per tick. For example, 1.0
            // falls in the band below 1.5, giving ×3 animation speed and one third of the base
            // delay.
            if (minThroughput.Value < 0.2.ToFix32()) timeScale = 1;
            else if (minThroughput.Value < 0.6.ToFix32()) timeScale = 2;
            else if (minThroughput.Value < 1.5.ToFix32()) timeScale = 3;
            else if (minThroughput.Value < 2.5.ToFix32()) timeScale = 4;
            else timeScale = 5;

            // Set animation speed (negative if lifting down)
            ___m_animationSpeed = Percent.Hundred * timeScale;
            // The same multiplier applies to lifts going down, but the animation then runs in
            // reverse.
            if (___m_proto.HeightDelta.IsNegative)
                ___m_animationSpeed = -___m_animationSpeed;

            // Reduce delay based on animation speed multiplier
            // This allows lifts to move faster for high-throughput conveyors
            ___m_delay = (Lift.DELAY_BASE + Lift.DELAY_PER_HEIGHT * MafiMath.Abs(___m_proto.HeightDelta.Value)) / timeScale;

            // Calculate max buffer size based on throughput and delay
            // This is the key change from vanilla: buffer size scales with throughput
            var flowRate = minThroughput.Value.Min(3.0.ToFix32());

            // The buffer holds one delay's worth of flow, and flow is capped at 3.0 per tick. The
            // delay is divided by timeScale, so faster lifts get smaller buffers for the same
            // flow.
            Quantity newMaxBufferSize = new Quantity(
                ___m_delay.Ticks * flowRate.ScaledBy(Lift.BUFFER_SCALE).ToIntCeiled());

            // Update private MaxBufferSize property
            __instance.SetPrivateProperty<Quantity>("MaxBufferSize", newMaxBufferSize);

            // Return false to prevent original method from running
            return false;
        }
    }
}
