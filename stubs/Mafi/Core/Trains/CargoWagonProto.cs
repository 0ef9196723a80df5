// Stand-in for the game's trains (not the game's code): a wagon proto holds the capacity it was given.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Trains
{
    public class CargoWagonProto : TrainCarBaseProto
    {
        private Quantity m_baseCapacity;

        public Quantity Capacity { get; private set; }

        /// <summary>The capacity of each of the wagon's compartments.</summary>
        public Quantity SubCarCapacity { get; private set; }

        public CargoWagonProto(ID id, Str strings, Quantity capacity, Quantity? subCarCapacity = null, EntityCosts costs = null,
            Duration buildDurationPerProduct = default, Duration buildExtraDuration = default)
            : base(id, strings, costs, buildDurationPerProduct, buildExtraDuration)
        {
            Capacity = capacity;
            m_baseCapacity = capacity;
            SubCarCapacity = subCarCapacity ?? capacity;
        }
    }
}
