// Stand-in for the game's reasons a product is created (not the game's code).
namespace Mafi.Core.Products
{
    public enum CreateReason
    {
        General,
        Production,
        LocalProduction,
    }
}
