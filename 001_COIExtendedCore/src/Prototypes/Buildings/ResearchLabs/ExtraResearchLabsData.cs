/*
 * Adds one recipe and one building to the prototype database during mod data registration. The
 * lab's consumable is looked up in the database, so the lab equipment V product must already be
 * registered when this runs.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Buildings.ResearchLab;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;
using Mafi.Core.Population;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.ResearchLabs
{
    /// <summary>
    /// Registers research lab VI, which uses the new lab equipment V, and the recipe that assembles
    /// that equipment from lab equipment IV, electronics and satellite thrusters.
    /// </summary>
    internal class ExtraResearchLabsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            // The recipe is tied to the base game's AssemblyRoboticT2 machine, fetched by id; if
            // it is missing, registration stops here.
            MachineProto assembly = db.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyRoboticT2);
            // Each 40-second cycle turns 2 lab equipment IV, 2 electronics III and 1 satellite
            // thruster into 2 lab equipment V. Each unit of V therefore costs 1 of IV, 1
            // electronics and half a thruster.
            registrator.RecipeProtoBuilder.Start("Lab equipment V assembly", Ids.Recipes.LabEquipment5Assembly, assembly)
                .AddInput(2, Mafi.Base.Ids.Products.LabEquipment4)
                .AddInput(2, Mafi.Base.Ids.Products.Electronics3)
                .AddInput(1, Ids.Products.SatelliteThruster)
                .SetDuration(40.Seconds())
                .AddOutput(2, Ids.Products.LabEquipment5)
                .BuildAndAdd();

            // The lab draws 2 MW and its consumable is lab equipment V with a quantity of 8. Input
            // port A is on the first row's west edge and output port X is on the third row's east
            // edge.
            db.Add(new ResearchLabProto(Ids.Buildings.ResearchLab6,
                Proto.CreateStr(Ids.Buildings.ResearchLab6, "Research lab VI", "Uses lab equipment V to research the most advanced technologies."),
                registrator.LayoutParser.ParseLayoutOrThrow(
                    "A#>[4][5][5][5][4]   ",
                    "   [5][6][6][6][5]   ",
                    "   [5][6][6][6][5]>#X",
                    "   [4][5][5][5][4]   "),
                Costs.Buildings.ResearchLab6.MapToEntityCosts(registrator), 2.Mw(),
                db.GetOrThrow<ProductProto>(Ids.Products.LabEquipment5).WithQuantity(8), 4,
                new LayoutEntityProto.Gfx("Assets/Core/Buildings/ResearchLab6.prefab", "Assets/Core/Icons/ResearchLab6.png",
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Buildings)),
                new UpointsCategoryProto(Ids.Buildings.ResearchLab6, "Assets/Core/Icons/ResearchLab6.png", null)));
        }
    }
}
