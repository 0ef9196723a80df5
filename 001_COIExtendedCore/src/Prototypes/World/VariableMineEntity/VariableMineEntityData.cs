/*
 * Defines a world map mine prototype that carries a list of possible output products, and
 * registers one such mine. The prototype hands the first product to the ordinary mine base as its
 * initial output, keeps the whole list, and names VariableMineEntity as its entity type.
 * Registration looks up eighteen products, pairs each with 10 units, and builds the mine with the
 * same upgrade cost formula as the ore mines.
 */
using System;
using System.Linq;
using COIExtended;
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Core.Entities;
using Mafi.Core.Maintenance;
using Mafi.Core.Mods;
using Mafi.Core.Population;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.World.Entities;
using Mafi.Localization;
using Mafi.Serialization;
using Ids = COIExtended.Core.Ids;

namespace COIExtended.Core.Prototypes.World.VariableMineEntity;

using Products = Mafi.Base.Ids.Products;

public class VariableMineEntityProto : WorldMapMineProto
{
    /// <summary>
    /// Every product the mine can switch to, in registration order; index 0 is also the base
    /// product.
    /// </summary>
    public readonly ImmutableArray<ProductQuantity> AvailableProducts;

    /// <summary>
    /// A mine that can produce any of the given products; it starts on the first one. All other
    /// values are those of a plain world mine.
    /// </summary>
    public VariableMineEntityProto(EntityProto.ID id, Str strings, ImmutableArray<ProductQuantity> products, Duration productionInterval,
        Upoints baseProductivity, UpointsCategoryProto workersCategory, EntityCosts baseEntityCosts, Func<int, EntityCosts> upgradeCostsPerLevel,
        int tilesForFirstLevel, Quantity deposit, Gfx gfx)
        : base(id, strings, products[0], productionInterval, baseProductivity, workersCategory, baseEntityCosts, upgradeCostsPerLevel,
            tilesForFirstLevel, deposit, gfx)
    {
        // The base call reads element 0, so the list needs at least one product.
        AvailableProducts = products;
    }

    /// <summary>
    /// Points this prototype at VariableMineEntity as the entity class to use.
    /// </summary>
    public override Type EntityType => typeof(COIExtended.Core.World.VariableMineEntity.VariableMineEntity);
}

internal class VariableMineEntityData : IModData {
  
    public void RegisterData(ProtoRegistrator registrator) {
        var protosDb = registrator.PrototypesDb;
        var woiStatsCat = new Proto.ID("UpointsStatsCat_WorldMapMines");
        var woiStats = protosDb.GetOrThrow<UpointsStatsCategoryProto>(woiStatsCat);
        var cp3 = protosDb.GetOrThrow<ProductProto>(Products.ConstructionParts3);
        var maintenanceT1 = protosDb.GetOrThrow<VirtualProductProto>(Products.MaintenanceT1);
        var mineDescPattern = Loc.Str1("WorldEntityGeneric__Desc", "This location produces {0} when assigned with workers.", "description of a world entity (generic), example use: This location provides Titanium when assigned workers.");

        // Order matters: the first id, iron ore, becomes the starting product and the product
        // named in the description.
        var productIds = ImmutableArray.Create(
            Products.IronOre, Products.CopperOre, Products.GoldOre, Products.TitaniumOre, Products.UraniumOre,
            Products.Coal, Products.Limestone, Products.Sand, Products.Quartz, Products.Diamond, Products.Bauxite, Products.Sulfur, Products.Water, Products.CrudeOil, Ids.Products.NickelOre, Ids.Products.CobaltPowder, Ids.Products.ManganeseFlakes, Ids.Products.RawFish
        );
        // The result of Add is reassigned on each pass, and every product gets the same 10 units
        // per cycle.
        var products = ImmutableArray<ProductQuantity>.Empty;
        foreach (var productId in productIds) {
            var product = protosDb.GetOrThrow<ProductProto>(productId);
            products = products.Add(new ProductQuantity(product, 10.Quantity()));
        }
        // With the list above this is always iron ore; the IronOre lookup would only be reached if
        // the list were empty.
        ProductProto representativeProduct = products.IsNotEmpty ? products[0].Product : protosDb.GetOrThrow<ProductProto>(Products.IronOre);

        // Variable mine
        var variableCat = protosDb.Add(new UpointsCategoryProto(Ids.World.Mines.VariableMine, "Assets/Core/Icons/VariableMine.png", woiStats));
        // 10 units every 60 seconds is about 0.17/s. The mine needs 64 tiles for its first level
        // and has a 25,000,000 deposit.
        protosDb.Add(new VariableMineEntityProto(
            Ids.World.Mines.VariableMine,
            Proto.CreateStr(Ids.World.Mines.VariableMine,
                "Variable mine",
                LocalizationManager.CreateAlreadyLocalizedFormatted(Ids.World.Mines.VariableMine.Value, mineDescPattern.Format(representativeProduct.Strings.Name))
            ),
            products: products,
            productionInterval: 60.Seconds(),
            baseProductivity: 0.3.Upoints(),
            workersCategory: variableCat,
            baseEntityCosts: new EntityCosts(new AssetValue(cp3.WithQuantity(300)), 12),
            upgradeCostsPerLevel: level => new EntityCosts(new AssetValue(cp3.WithQuantity(100 + (Mafi.MafiMath.Max(level - 1, 0)) * 100)), 9, level * 25, new MaintenanceCosts(maintenanceT1, level * 18.Quantity(), Duration.Zero, Percent.Zero)),
            tilesForFirstLevel: 64,
            deposit: 25000000.Quantity(),
            gfx: new WorldMapEntityProto.Gfx("Assets/Core/Icons/VariableMine.png", "Assets/World/Islands/Variable.png")
        ));
    }
}
