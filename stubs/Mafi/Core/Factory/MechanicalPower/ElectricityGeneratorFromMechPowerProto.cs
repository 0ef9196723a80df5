// Stand-in for the game's generators (not the game's code): a proto holds what it was given.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.MechanicalPower
{
    /// <summary>Turns mechanical power from its shaft into electricity.</summary>
    public class ElectricityGeneratorFromMechPowerProto : StaticEntityProto
    {
        public readonly EntityCosts Costs;
        public readonly ProductProto MechPowerProduct;
        public readonly MechPower InputMechPower;
        public readonly ProductProto ElectricityProduct;
        public readonly Electricity OutputElectricity;
        public readonly int MaxGeneratorsInChain;
        public readonly Percent MinOutput;
        public readonly ImmutableArray<AnimationParams> AnimationParams;

        public ElectricityGeneratorFromMechPowerProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, ProductProto mechPowerProduct,
            MechPower inputMechPower, ProductProto electricityProduct, Electricity outputElectricity, int maxGeneratorsInChain,
            Percent minOutput, ImmutableArray<AnimationParams> animationParams, Gfx graphics)
            : base(id, strings, layout, graphics)
        {
            Costs = costs;
            MechPowerProduct = mechPowerProduct;
            InputMechPower = inputMechPower;
            ElectricityProduct = electricityProduct;
            OutputElectricity = outputElectricity;
            MaxGeneratorsInChain = maxGeneratorsInChain;
            MinOutput = minOutput;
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
