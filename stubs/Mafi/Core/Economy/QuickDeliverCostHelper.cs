// Stand-in for the game's quick actions (not the game's code): one unity point a product unit,
// scaled by the multiplier; nothing for no products.
namespace Mafi.Core.Economy
{
    public static class QuickDeliverCostHelper
    {
        /// <summary>The cost; the flag (whether it is for removing products) does not change it here.</summary>
        public static Upoints? QuantityToUnityCost(int quantity, Percent multiplier, bool isForRemoval) => QuantityToUnityCost(quantity, multiplier);

        public static Upoints? QuantityToUnityCost(int quantity, Percent multiplier)
            => quantity <= 0 ? (Upoints?)null : new Upoints(Fix32.FromInt(quantity).ScaledBy(multiplier));
    }
}
