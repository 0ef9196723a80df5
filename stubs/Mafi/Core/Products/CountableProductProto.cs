// Stand-in for the game's products (not the game's code): a proto holds what it was given.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Products
{
    public class CountableProductProto : ProductProto
    {
        public static readonly ProductType ProductType = new ProductType(typeof(CountableProductProto));

        public CountableProductProto(ID id, Str strings, Gfx graphics = null) : base(id, strings, graphics) { }
    }
}
