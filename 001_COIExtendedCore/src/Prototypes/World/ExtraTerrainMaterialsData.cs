using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Terrain;

namespace COIExtended.Core.Prototypes.World;

/// <summary>
/// Registers the terrain materials of the new raw ores (nickel ore, cobalt and manganese), so that
/// they can lie in the ground, be mined and be dumped like the base ores.
/// </summary>
internal class ExtraTerrainMaterialsData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        addMaterial(registrator, Ids.Products.NickelOre, "Nickel ore", new ColorRgba(112, 120, 96));
        addMaterial(registrator, Ids.Products.CobaltPowder, "Cobalt", new ColorRgba(60, 80, 150));
        addMaterial(registrator, Ids.Products.ManganeseFlakes, "Manganese", new ColorRgba(120, 90, 110));
    }

    private static void addMaterial(ProtoRegistrator registrator, ProductProto.ID productId, string name, ColorRgba color)
    {
        var product = registrator.PrototypesDb.GetOrThrow<LooseProductProto>(productId);
        var id = new Proto.ID("TerrainMaterial_" + productId.Value);
        registrator.PrototypesDb.Add(new TerrainMaterialProto(id, Proto.CreateStr(id, name), product,
            new TerrainMaterialProto.Gfx(color, "Assets/Core/Terrain/" + productId.Value + ".png")));
    }
}
