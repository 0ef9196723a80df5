// Stand-in for the base game's barriers (not the game's code): a proto holds what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Prototypes.Buildings
{
    /// <summary>A one-tile wall that vehicles cannot pass.</summary>
    public class BarrierProto : StaticEntityProto
    {
        public readonly EntityCosts Costs;

        public BarrierProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Gfx gfx) : base(id, strings, layout, gfx)
        {
            Costs = costs;
        }
    }
}
