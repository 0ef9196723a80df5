// Stand-in for the game's settlements (not the game's code): a food market, part of the game's
// settlement; the first settlement module built founds it.
using System.Linq;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Population;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.Settlements
{
    public class SettlementFoodModule : LayoutEntity
    {
        public Settlement Settlement { get; }

        public SettlementFoodModule(EntityId id, SettlementFoodModuleProto proto, TileTransform transform, EntityContext context,
            SettlementsManager settlementsManager, ProtosDb protosDb)
            : base(id, proto, transform, context)
        {
            Settlement = settlementsManager.Settlements.FirstOrDefault() ?? settlementsManager.Add(new Settlement(protosDb.All<FoodProto>()));
        }
    }
}
