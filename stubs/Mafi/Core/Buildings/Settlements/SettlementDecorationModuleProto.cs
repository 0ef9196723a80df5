// Stand-in for the game's prototypes (not the game's code): a decoration module of a settlement.
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.Settlements
{
    public class SettlementDecorationModuleProto : LayoutEntityProto
    {
        /// <summary>The Unity bonus it gives the housing next to it.</summary>
        public Upoints UpointsBonusToNearbyHousing { get; private set; }

        public SettlementDecorationModuleProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Gfx graphics, Upoints upointsBonusToNearbyHousing)
            : base(id, strings, layout, costs, graphics)
        {
            UpointsBonusToNearbyHousing = upointsBonusToNearbyHousing;
        }
    }
}
