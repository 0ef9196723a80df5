// Stand-in for the game's vehicles (not the game's code): a proto of an entity that moves on the
// ground; holds its costs and how long it takes to build.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Dynamic
{
    public class DynamicGroundEntityProto : DynamicEntityProto
    {
        public EntityCosts Costs { get; }
        public Duration DurationToBuild { get; }

        public DynamicGroundEntityProto(ID id, Str strings, EntityCosts costs = null, Duration durationToBuild = default)
            : base(id, strings)
        {
            Costs = costs ?? EntityCosts.None;
            DurationToBuild = durationToBuild;
        }
    }
}
