// Stand-in for the game's products (not the game's code): a resource under the ground (oil, gas).
using Mafi.Core.Prototypes;

namespace Mafi.Core.Products
{
    public class VirtualResourceProductProto : VirtualProductProto
    {
        public VirtualResourceProductProto(ID id, Str strings, Gfx graphics) : base(id, strings, graphics, storeInTradingPost: false) { }
    }
}
