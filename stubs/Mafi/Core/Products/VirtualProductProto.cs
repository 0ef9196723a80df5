// Stand-in for the game's products (not the game's code): a product that exists only as a number.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Products
{
    public class VirtualProductProto : ProductProto
    {
        public static readonly ProductType ProductType = new ProductType(typeof(VirtualProductProto));

        public readonly bool StoreInTradingPost;
        public readonly bool HasInfinitePrice;

        public VirtualProductProto(ID id, Str strings, Gfx graphics, bool storeInTradingPost = true, bool hasInfinitePrice = false,
            Proto.ID? sourceProductId = null, object tags = null)
            : base(id, strings, graphics)
        {
            StoreInTradingPost = storeInTradingPost;
            HasInfinitePrice = hasInfinitePrice;
        }
    }
}
