// Stand-in for the base game's generators (not the game's code): a proto holds what it was given.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Prototypes.Machines.PowerGenerators
{
    /// <summary>Burns a fuel product for electricity.</summary>
    public class ElectricityGeneratorFromProductProto : StaticEntityProto
    {
        public readonly EntityCosts Costs;
        public readonly Electricity OutputElectricity;
        public readonly int Priority;
        public readonly ProductQuantity InputProduct;
        public readonly ProductQuantity OutputProduct;
        public readonly ProductProto ElectricityProduct;
        public readonly int InputBuffersMultiplier;
        public readonly Duration Duration;
        public readonly DestroyReason InputDestroyReason;
        public readonly ImmutableArray<AnimationParams> AnimationParams;

        public ElectricityGeneratorFromProductProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Electricity outputElectricity,
            int priority, ProductQuantity inputProduct, ProductQuantity outputProduct, ProductProto electricityProduct, int inputBuffersMultiplier,
            Duration duration, DestroyReason inputDestroyReason, ImmutableArray<AnimationParams> animationParams, Gfx graphics)
            : base(id, strings, layout, graphics)
        {
            Costs = costs;
            OutputElectricity = outputElectricity;
            Priority = priority;
            InputProduct = inputProduct;
            OutputProduct = outputProduct;
            ElectricityProduct = electricityProduct;
            InputBuffersMultiplier = inputBuffersMultiplier;
            Duration = duration;
            InputDestroyReason = inputDestroyReason;
            AnimationParams = animationParams;
        }

        public new class Gfx : LayoutEntityProto.Gfx
        {
            public readonly string SoundPrefabPath;

            public Gfx(string prefabPath, ImmutableArray<string> particleSystems, string soundPrefabPath,
                ImmutableArray<ToolbarEntryData> categories, string iconPath, bool useSemiInstancedRendering)
                : base(prefabPath, categories)
            {
                SoundPrefabPath = soundPrefabPath;
            }
        }
    }
}
