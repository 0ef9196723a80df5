/*
 * Defines the second-tier distillation column, makes it the upgrade of the base column, and
 * registers its one recipe. The class also owns DURATION, the 10-second cycle that this recipe and
 * most cracking recipes build on.
 */
using COIExtended.Base.Products;
using Mafi;
using Mafi.Base;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Machines
{
    internal class ExtraDistillationData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            // Inputs D and E are on the left; outputs A, B, C, X, Y and Z are on the right, and
            // the recipe below gives each of these outputs its own product.
            MachineProto distillationT2 =
                registrator.MachineProtoBuilder
                    .Start("Distillation II", Ids.Machines.DistillationT2, "Distillation II")
                    .SetCost(Costs.Machines.DistillationT2)
                    .SetElectricityConsumption(800.Kw())
                    .Description("Informations informations without spoiling it.")
                    .SetCategories(new Proto.ID[1] { Mafi.Base.Ids.ToolbarCategories.Oil_Distillation })
                    .SetLayout("   [0][0][0][0][0][1][1][1][1][1][1][0][0][0][0][0]>@A", "   [0][0][0][0][1][2][2][2][2][2][2][1][0][0][0][0]>@B", "D@>[3][3][3][3][3][3][3][3][3][3][3][3][3][3][3][3]>@C", "E@>[3][3][3][3][3][3][3][3][3][3][3][3][3][3][3][3]>@X", "   [0][0][0][0][1][2][2][2][2][2][2][1][0][0][0][0]>@Y", "   [0][0][0][0][0][1][1][1][1][1][1][0][0][0][0][0]>@Z")
                    .SetPrefabPath("Assets/ModsContent/COIExtended/Prefabs/Machines/DistillationColumn/2/DistillationColumnT2.prefab")
                    .SetCustomIconPath("Assets/ModsContent/COIExtended/Unity/Atlas/Machines/Distillation/DistillationColumnT2.png")
                    .SetMachineSound("Assets/Base/Machines/Oil/DistillationColumn/DistillationColumnSound.prefab")
                    .SetAnimationParams(AnimationParams.Loop(80.Percent()))
                    .EnableSemiInstancedRendering()
                    .SetLodActivationConfig(new LodActivationConfig(500.Meters(), 250.Meters(), 10, placeholderRatio: LodActivationConfig.NoPlaceholder))
                    .BuildAndAdd();

            MachineProto distillationT1 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.DistillationColumn);

            // Linking needs distillationT2 already built, so this line comes after BuildAndAdd.
            distillationT1.SetNextTier(distillationT2);

            // Each 10 s cycle turns 12 oil and 2 hydrogen into 18 units across six products: 4
            // each of naphtha, diesel and light oil, and 2 each of medium oil, heavy oil and
            // olefins.
            registrator.RecipeProtoBuilder
                .Start("Fractional Distillation of oil", Ids.Recipes.FractionalDistillationII, distillationT2)
                .AddInput(12, Mafi.Base.Ids.Products.Oil)
                .AddInput(2, Mafi.Base.Ids.Products.Hydrogen)
                .SetDuration(DURATION)
                .AddOutput(4, Mafi.Base.Ids.Products.Naphtha, "A")
                .AddOutput(4, Mafi.Base.Ids.Products.Diesel, "B")
                .AddOutput(4, Mafi.Base.Ids.Products.LightOil, "C", true)
                .AddOutput(2, Mafi.Base.Ids.Products.MediumOil, "X")
                .AddOutput(2, Mafi.Base.Ids.Products.HeavyOil, "Y")
                .AddOutput(2, ExtraProducts.Olefins, "Z")
                .BuildAndAdd();
        }

        /// <summary>
        /// Because the field is static readonly, it is set before first access no matter which data
        /// class registers first. Other recipes scale it, for example DURATION / 2 = 5 s and
        /// DURATION * 2 = 20 s.
        /// </summary>
        public static readonly Duration DURATION = 10.Seconds();
    }
}
