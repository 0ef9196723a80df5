// Stand-in for the game's entity costs (not the game's code): what they were given.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Economy;
using Mafi.Core.Maintenance;

namespace Mafi.Core.Prototypes
{
    public class EntityCosts
    {
        public static readonly EntityCosts None = new EntityCosts(new AssetValue(ImmutableArray<ProductQuantity>.Empty), 0, 0, MaintenanceCosts.None);

        public readonly AssetValue BaseConstructionCost;
        public readonly int DefaultPriority;
        public readonly int Workers;
        public readonly MaintenanceCosts Maintenance;

        public EntityCosts(int workers, MaintenanceCosts maintenance)
            : this(new AssetValue(ImmutableArray<ProductQuantity>.Empty), 0, workers, maintenance) { }

        public EntityCosts(AssetValue baseConstructionCost, int defaultPriority, int workers = 0, MaintenanceCosts maintenance = default)
        {
            BaseConstructionCost = baseConstructionCost;
            DefaultPriority = defaultPriority;
            Workers = workers;
            Maintenance = maintenance;
        }

        public override string ToString() => $"{BaseConstructionCost}; {Workers} workers, maintenance {Maintenance}";
    }
}
