using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.FishFarm
{
    /// <summary>
    /// Marks a product as a fish that fishing docks catch: the lowest dock tier that catches it,
    /// how many a dock catches a month and its meat value.
    /// </summary>
    public class FishingProductParam : IProtoParam
    {
        public readonly int MinimumTier;
        public readonly float BaseCatchPerMonth;
        public readonly float RawMeatValue;

        public FishingProductParam(int minimumTier, float baseCatchPerMonth, float rawMeatValue)
        {
            MinimumTier = minimumTier;
            BaseCatchPerMonth = baseCatchPerMonth;
            RawMeatValue = rawMeatValue;
        }

        public override string ToString() => $"fish from tier {MinimumTier}, {BaseCatchPerMonth} a month, meat value {RawMeatValue}";
    }
}
