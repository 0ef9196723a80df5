// Stand-in for the game's short product id (not the game's code): an index in ProductsSlimIdManager.
namespace Mafi.Core.Products
{
    public readonly struct ProductSlimId
    {
        public readonly int Value;

        public ProductSlimId(int value) { Value = value; }

        public ProductProto ToFullOrPhantom(ProductsSlimIdManager manager) => manager.GetProduct(this);
    }
}
