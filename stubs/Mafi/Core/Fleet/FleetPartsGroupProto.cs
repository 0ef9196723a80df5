// Stand-in for the game's fleet (not the game's code): a slot of a hull and the parts that fit it,
// in upgrade order.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Fleet
{
    public class FleetPartsGroupProto : Proto
    {
        public readonly ImmutableArray<FleetEntityPartProto> Parts;

        public FleetPartsGroupProto(ID id, ImmutableArray<FleetEntityPartProto> parts) : base(id, new Str(id.Value))
        {
            Parts = parts;
        }

        public override string ToString() => $"{Id}: {string.Join(", ", System.Linq.Enumerable.Select(Parts, p => p.Id.Value))}";
    }
}
