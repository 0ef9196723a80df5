// Stand-in for the game's products (not the game's code): a product as the simulation holds it.
namespace Mafi.Core.Products
{
    public class Product
    {
        public readonly ProductProto Proto;

        public Product(ProductProto proto) { Proto = proto; }
    }
}
