// Stand-in for the game's reasons a product is destroyed (not the game's code).
namespace Mafi.Core.Products
{
    public enum DestroyReason
    {
        General,
        Consumed,
        ConsumedInProduction,
        WasteRecycling,
        DumpedOnTerrain,
        UsedAsFuel,
        Cheated,
        Refund,
        Produced,
        BeingCleanedExplicitly,
    }
}
