// Stand-in for the game's entity costs (not the game's code): what they were given.
using Mafi.Core.Maintenance;

namespace Mafi.Core.Prototypes
{
    public class EntityCosts
    {
        public readonly int Workers;
        public readonly MaintenanceCosts Maintenance;

        public EntityCosts(int workers, MaintenanceCosts maintenance)
        {
            Workers = workers;
            Maintenance = maintenance;
        }

        public override string ToString() => $"{Workers} workers, maintenance {Maintenance}";
    }
}
