/*
 * Holds one receiver's share within a single network. Its identity, satellite type, priority and
 * two capacity limits are fixed when it is constructed. Allocated power, allocated computing, the
 * alignment flag and the efficiency multiplier can be changed afterwards by other code. A new
 * instance has nothing allocated, is not aligned and has a multiplier of 1.0.
 */
using Mafi;
using Mafi.Core;

namespace COIExtended.Core.Space
{
    /// <summary>
    /// Tracks allocation mode for receivers in single network.
    /// </summary>
    public class ReceiverAllocation
    {
        public EntityId ReceiverId { get; }
        public SatelliteType Type { get; }
        /// <summary>
        /// Nothing in this class keeps this value within MaxCapacity, since the constructor only
        /// records the limit.
        /// </summary>
        public Electricity AllocatedPower { get; set; }
        public Electricity MaxCapacity { get; }
        public Computing AllocatedComputing { get; set; }
        public Computing MaxComputingCapacity { get; }
        public int Priority { get; }
        public bool IsAligned { get; set; }
        public float EfficiencyMultiplier { get; set; }

        public ReceiverAllocation(
            EntityId receiverId,
            SatelliteType type,
            Electricity maxCapacity,
            Computing maxComputingCapacity,
            int priority)
        {
            ReceiverId = receiverId;
            Type = type;
            MaxCapacity = maxCapacity;
            MaxComputingCapacity = maxComputingCapacity;
            Priority = priority;
            AllocatedPower = Electricity.Zero;
            AllocatedComputing = Computing.Zero;
            IsAligned = false;
            EfficiencyMultiplier = 1.0f;
        }
    }
}
