// Stand-in for the game's settlements (not the game's code): the food market module of a
// settlement; holds what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Buildings.Settlements
{
    public class SettlementFoodModuleProto : StaticEntityProto
    {
        public int BuffersCount { get; private set; }
        public Quantity CapacityPerBuffer { get; private set; }

        public SettlementFoodModuleProto(ID id, Str strings, EntityLayout layout, Gfx graphics, int buffersCount, Quantity capacityPerBuffer)
            : base(id, strings, layout, graphics)
        {
            BuffersCount = buffersCount;
            CapacityPerBuffer = capacityPerBuffer;
        }
    }
}
