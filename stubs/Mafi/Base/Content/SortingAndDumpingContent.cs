// Stand-in for the base game's content (not the game's code): the ore sorting plant, with its buffers
// and sorting speed, and the waste dump's own recipe.
using Mafi.Core.Buildings.OreSorting;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class SortingAndDumpingContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            EntityLayout layout = registrator.LayoutParser.ParseLayoutOrThrow("[3][3][3]", "[3][3][3]");
            registrator.PrototypesDb.Add(new OreSortingPlantProto(Ids.Buildings.OreSortingPlant, Proto.CreateStr(Ids.Buildings.OreSortingPlant, "Ore sorting plant"),
                layout, new LayoutEntityProto.Gfx("Assets/Base/Buildings/OreSortingPlant.prefab"), 400.Quantity(), 200.Quantity(), 100.Quantity(), 20.Ticks(), 8.Quantity()));
            registrator.RecipeProtoBuilder.Start("Waste water dumping", Ids.Recipes.WasteWaterDumping, registrator.PrototypesDb.GetOrThrow<MachineProto>(Ids.Machines.WasteDump))
                .AddInput(2, Ids.Products.WasteWater)
                .SetDurationSeconds(2)
                .BuildAndAdd();
        }
    }
}
