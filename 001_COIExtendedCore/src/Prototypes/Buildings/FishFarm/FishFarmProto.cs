using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.FishFarm
{
    /// <summary>
    /// A fishing dock: it catches two kinds of fish, which leave through its two fish output ports,
    /// and optionally burns bait that arrives through its unit or loose input port to catch more.
    /// </summary>
    public class FishFarmProto : StaticEntityProto
    {
        /// <summary>A product the dock can use as bait, and how much more fish it brings.</summary>
        public readonly struct BaitOption
        {
            public readonly ProductProto Product;
            public readonly Percent EfficiencyBonus;

            public BaitOption(ProductProto product, Percent efficiencyBonus)
            {
                Product = product;
                EfficiencyBonus = efficiencyBonus;
            }

            public override string ToString() => $"{Product.Id} +{EfficiencyBonus}";
        }

        /// <summary>The dock's place in its upgrade chain; the UI shows TierNumberForUi.</summary>
        public class TierInfo
        {
            public int TierNumberForUi { get; set; } = 1;
            public Option<FishFarmProto> NextTier { get; internal set; }

            public override string ToString() => $"tier {TierNumberForUi}" + (NextTier.HasValue ? $", next {NextTier.Value.Id}" : "");
        }

        public readonly EntityCosts Costs;
        public readonly ImmutableArray<BaitOption> BaitOptions;
        public readonly PartialQuantity BaitPerDay;
        public readonly Quantity BaitBufferCapacity;
        public readonly ProductProto FishTypeA;
        public readonly ProductProto FishTypeB;
        public readonly Quantity OutputProductCapacity;
        public readonly Quantity OutputIoCapacity;
        public readonly char BaitInputPortUnit;
        public readonly char BaitInputPortLoose;
        public readonly char FishTypeAOutputPortName;
        public readonly char FishTypeBOutputPortName;
        public readonly ImmutableArray<AnimationParams> AnimationParams;
        public TierInfo TierData { get; } = new TierInfo();

        public FishFarmProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, ImmutableArray<BaitOption> baitOptions,
            PartialQuantity baitPerDay, Quantity baitBufferCapacity, ProductProto fishTypeA, ProductProto fishTypeB,
            Quantity outputProductCapacity, Quantity outputIoCapacity, char baitInputPortUnit, char baitInputPortLoose,
            char fishTypeAOutputPortName, char fishTypeBOutputPortName, ImmutableArray<AnimationParams> animations, Gfx gfx)
            : base(id, strings, layout, gfx)
        {
            Costs = costs;
            BaitOptions = baitOptions;
            BaitPerDay = baitPerDay;
            BaitBufferCapacity = baitBufferCapacity;
            FishTypeA = fishTypeA;
            FishTypeB = fishTypeB;
            OutputProductCapacity = outputProductCapacity;
            OutputIoCapacity = outputIoCapacity;
            BaitInputPortUnit = baitInputPortUnit;
            BaitInputPortLoose = baitInputPortLoose;
            FishTypeAOutputPortName = fishTypeAOutputPortName;
            FishTypeBOutputPortName = fishTypeBOutputPortName;
            AnimationParams = animations;
        }

        /// <summary>Makes the given dock the upgrade of this one.</summary>
        public void SetNextTier(FishFarmProto nextTier)
        {
            TierData.NextTier = nextTier;
            SetNextTierIndirect(nextTier);
        }
    }
}
