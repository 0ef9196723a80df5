// Stand-in for the game's turbines (not the game's code): a proto holds what it was given.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.MechanicalPower
{
    /// <summary>Turns a product (steam) into mechanical power on its shaft.</summary>
    public class MechPowerGeneratorFromProductProto : StaticEntityProto
    {
        public readonly EntityCosts Costs;
        public readonly Duration Duration;
        public readonly ProductQuantity InputProduct;
        public readonly ProductQuantity OutputProduct;
        public readonly ProductProto MechPowerProduct;
        public readonly MechPower MechPowerOutput;
        public readonly Percent MinEfficiency;
        public readonly Percent ShaftLosses;
        public readonly ImmutableArray<AnimationParams> AnimationParams;

        public MechPowerGeneratorFromProductProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Duration duration,
            ProductQuantity inputProduct, ProductQuantity outputProduct, ProductProto mechPowerProduct, MechPower mechPowerOutput,
            Percent minEfficiency, Percent shaftLosses, ImmutableArray<AnimationParams> animationParams, Gfx graphics)
            : base(id, strings, layout, graphics)
        {
            Costs = costs;
            Duration = duration;
            InputProduct = inputProduct;
            OutputProduct = outputProduct;
            MechPowerProduct = mechPowerProduct;
            MechPowerOutput = mechPowerOutput;
            MinEfficiency = minEfficiency;
            ShaftLosses = shaftLosses;
            AnimationParams = animationParams;
        }

        public new class Gfx : LayoutEntityProto.Gfx
        {
            public readonly string SoundPrefabPath;

            public Gfx(string prefabPath, string soundPrefabPath, ImmutableArray<ToolbarEntryData> categories, string iconPath)
                : base(prefabPath, categories)
            {
                SoundPrefabPath = soundPrefabPath;
            }
        }
    }
}
