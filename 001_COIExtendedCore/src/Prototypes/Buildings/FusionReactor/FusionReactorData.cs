using Mafi;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.NuclearReactors;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.FusionReactor
{
    /// <summary>
    /// Registers the D-T fusion reactor. It burns D-T fuel rods (spent rods come out for
    /// reprocessing), is cooled by cold helium, and turns water into super-pressure steam; unlike a
    /// fission reactor it leaks no radiation in a meltdown. Its throughput rules are patched in by
    /// NuclearReactorThroughputPatch, which recognises it by id.
    /// </summary>
    internal class FusionReactorData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            db.Add(new NuclearReactorProto(Ids.Buildings.FusionReactor,
                Proto.CreateStr(Ids.Buildings.FusionReactor, "Fusion reactor",
                    "Fuses deuterium and tritium from D-T fuel rods. Cooled by helium, it turns water into super-pressure steam."),
                registrator.LayoutParser.ParseLayoutOrThrow(
                    "A#>[6][8][8][8][8][6]>#X",
                    "B@>[6][9][9][9][9][6]>@Y",
                    "C@>[6][9][9][9][9][6]>@Z",
                    "   [6][8][8][8][8][6]   "),
                new LayoutEntityProto.Gfx("Assets/Core/Buildings/FusionReactor.prefab", "Assets/Core/Icons/FusionReactor.png",
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Power_General)),
                waterIn: db.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.Water),
                steamOut: db.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.SteamSp),
                heatPerOutput: 20,
                leakRadiationOnMeltdown: false));
        }
    }
}
