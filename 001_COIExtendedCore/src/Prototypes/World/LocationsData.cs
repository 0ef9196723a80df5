/*
 * Registers world map locations for the mod: four ore mines and one settlement with trade
 * contracts. Each mine first adds its own workers category, under the shared world-map-mines stats
 * category and with the mine's id, then adds the mine prototype that uses it. All mines share one
 * description pattern filled with the ore name and one upgrade cost formula. They differ in
 * output, interval, productivity, build cost, tile count and deposit. The settlement is built with
 * two local helpers: one registers and returns contracts, the other registers a village with a
 * level-based befriend cost.
 */
using COIExtended;
using Mafi;
using Mafi.Base;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Core.Entities;
using Mafi.Core.Maintenance;
using Mafi.Core.Mods;
using Mafi.Core.Population;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.World.Contracts;
using Mafi.Core.World.Entities;
using Mafi.Core.World.QuickTrade;
using Mafi.Localization;

namespace COIExtended.Core.Prototypes.World;

using Products = Mafi.Base.Ids.Products;

internal class LocationsData : IModData {
  
    public void RegisterData(ProtoRegistrator registrator) {
        var protosDb = registrator.PrototypesDb;
        // Construction parts 2 pay only for the first two befriend levels; construction parts 3
        // pay for every mine build and upgrade and for the higher befriend levels.
        var cp2 = protosDb.GetOrThrow<ProductProto>(Products.ConstructionParts2);
        var cp3 = protosDb.GetOrThrow<ProductProto>(Products.ConstructionParts3);
        // Used as the upgrade maintenance product; each mine level adds 18 of it.
        var maintenanceT1 = protosDb.GetOrThrow<VirtualProductProto>(Products.MaintenanceT1);
        var woiStatsCat = new Proto.ID("UpointsStatsCat_WorldMapMines");
        // Every mine's workers category is registered under this stats category, so it must
        // already be in the database when this runs.
        var woiStats = protosDb.GetOrThrow<UpointsStatsCategoryProto>(woiStatsCat);
        // One shared pattern: each mine fills {0} with its ore's name and stores the result as
        // already-localized text keyed by the mine's id.
        var mineDescPattern = Loc.Str1("WorldEntityGeneric__Desc", "This location produces {0} when assigned with workers.", "description of a world entity (generic), example use: This location provides Titanium when assigned workers.");

        // Iron
        var ironCat = protosDb.Add(new UpointsCategoryProto(Ids.World.Mines.IronMine, "Assets/Base/Products/Icons/IronOre.svg", woiStats));
        var ironOreProduct = protosDb.GetOrThrow<ProductProto>(Products.IronOre);
        // Upgrade cost for level n is 100 + max(n-1, 0) * 100 construction parts 3, plus n * 18
        // maintenance. Level 1 costs 100 parts and 18 maintenance, and level 3 costs 300 parts and
        // 54. Level 0 also costs 100 parts but has zero maintenance.
        protosDb.Add(new WorldMapMineProto(
            Ids.World.Mines.IronMine,
            Proto.CreateStr(Ids.World.Mines.IronMine,
                "Iron mine",
                LocalizationManager.CreateAlreadyLocalizedFormatted(Ids.World.Mines.IronMine.Value, mineDescPattern.Format(ironOreProduct.Strings.Name))
            ),
            product: new ProductQuantity(ironOreProduct, 16.Quantity()), // 0.8/s
            productionInterval: 20.Seconds(),
            baseProductivity: 0.4.Upoints(),
            workersCategory: ironCat,
            baseEntityCosts: new EntityCosts(new AssetValue(cp3.WithQuantity(200)), 8),
            upgradeCostsPerLevel: level => new EntityCosts(new AssetValue(cp3.WithQuantity(100 + (Mafi.MafiMath.Max(level - 1, 0)) * 100)), 9, level * 25, new MaintenanceCosts(maintenanceT1, level * 18.Quantity(), Duration.Zero, Percent.Zero)),
            tilesForFirstLevel: 24,
            deposit: 15000000.Quantity(),
            gfx: new WorldMapEntityProto.Gfx("Assets/Base/Products/Icons/IronOre.svg", "Assets/World/Islands/Iron.png")
        ));

        // Copper
        var copperCat = protosDb.Add(new UpointsCategoryProto(Ids.World.Mines.CopperMine, "Assets/Base/Products/Icons/CopperOre.svg", woiStats));
        var copperOreProduct = protosDb.GetOrThrow<ProductProto>(Products.CopperOre);
        // Same numbers as the iron mine; only the ore, icons and ids differ.
        protosDb.Add(new WorldMapMineProto(
            Ids.World.Mines.CopperMine,
            Proto.CreateStr(Ids.World.Mines.CopperMine,
                "Copper mine",
                LocalizationManager.CreateAlreadyLocalizedFormatted(Ids.World.Mines.CopperMine.Value, mineDescPattern.Format(copperOreProduct.Strings.Name))
            ),
            product: new ProductQuantity(copperOreProduct, 16.Quantity()),
            productionInterval: 20.Seconds(),
            baseProductivity: 0.4.Upoints(),
            workersCategory: copperCat,
            baseEntityCosts: new EntityCosts(new AssetValue(cp3.WithQuantity(200)), 8),
            upgradeCostsPerLevel: level => new EntityCosts(new AssetValue(cp3.WithQuantity(100 + (Mafi.MafiMath.Max(level - 1, 0)) * 100)), 9, level * 25, new MaintenanceCosts(maintenanceT1, level * 18.Quantity(), Duration.Zero, Percent.Zero)),
            tilesForFirstLevel: 24,
            deposit: 15000000.Quantity(),
            gfx: new WorldMapEntityProto.Gfx("Assets/Base/Products/Icons/CopperOre.svg", "Assets/World/Islands/Copper.png")
        ));

        // Gold
        var goldCat = protosDb.Add(new UpointsCategoryProto(Ids.World.Mines.GoldMine, "Assets/Base/Products/Icons/GoldOre.svg", woiStats));
        var goldOreProduct = protosDb.GetOrThrow<ProductProto>(Products.GoldOre);
        // Compared with iron: higher base productivity (0.6), a 250-part, 10 base cost and a
        // 20,000,000 deposit, with a lower output rate.
        protosDb.Add(new WorldMapMineProto(
            Ids.World.Mines.GoldMine,
            Proto.CreateStr(Ids.World.Mines.GoldMine,
                "Gold mine",
                LocalizationManager.CreateAlreadyLocalizedFormatted(Ids.World.Mines.GoldMine.Value, mineDescPattern.Format(goldOreProduct.Strings.Name))
            ),
            product: new ProductQuantity(goldOreProduct, 12.Quantity()), // 0.48/s
            productionInterval: 25.Seconds(),
            baseProductivity: 0.6.Upoints(),
            workersCategory: goldCat,
            baseEntityCosts: new EntityCosts(new AssetValue(cp3.WithQuantity(250)), 10),
            upgradeCostsPerLevel: level => new EntityCosts(new AssetValue(cp3.WithQuantity(100 + (Mafi.MafiMath.Max(level - 1, 0)) * 100)), 9, level * 25, new MaintenanceCosts(maintenanceT1, level * 18.Quantity(), Duration.Zero, Percent.Zero)),
            tilesForFirstLevel: 24,
            deposit: 20000000.Quantity(),
            gfx: new WorldMapEntityProto.Gfx("Assets/Base/Products/Icons/GoldOre.svg", "Assets/World/Islands/Gold.png")
        ));

        // Titanium
        var titaniumCat = protosDb.Add(new UpointsCategoryProto(Ids.World.Mines.TitaniumMine, "Assets/Base/Products/Icons/TitaniumOre.svg", woiStats));
        var titaniumOreProduct = protosDb.GetOrThrow<ProductProto>(Products.TitaniumOre);
        // 10 ore every 30 seconds is about 0.33/s, the lowest rate of the four mines. It also has
        // the highest base cost (300 parts, 12), 28 first-level tiles and the largest deposit,
        // 25,000,000.
        protosDb.Add(new WorldMapMineProto(
            Ids.World.Mines.TitaniumMine,
            Proto.CreateStr(Ids.World.Mines.TitaniumMine,
                "Titanium mine",
                LocalizationManager.CreateAlreadyLocalizedFormatted(Ids.World.Mines.TitaniumMine.Value, mineDescPattern.Format(titaniumOreProduct.Strings.Name))
            ),
            product: new ProductQuantity(titaniumOreProduct, 10.Quantity()),
            productionInterval: 30.Seconds(),
            baseProductivity: 0.7.Upoints(),
            workersCategory: titaniumCat,
            baseEntityCosts: new EntityCosts(new AssetValue(cp3.WithQuantity(300)), 12),
            upgradeCostsPerLevel: level => new EntityCosts(new AssetValue(cp3.WithQuantity(100 + (Mafi.MafiMath.Max(level - 1, 0)) * 100)), 9, level * 25, new MaintenanceCosts(maintenanceT1, level * 18.Quantity(), Duration.Zero, Percent.Zero)),
            tilesForFirstLevel: 28,
            deposit: 25000000.Quantity(),
            gfx: new WorldMapEntityProto.Gfx("Assets/Base/Products/Icons/TitaniumOre.svg", "Assets/World/Islands/Titanium.png")
        ));

        // One name string shared by every village registered through AddVillage.
        Proto.Str settlementStr = Proto.CreateStr(new Proto.ID("WorldEntitySettlement_Small"), "Settlement");
        // Registers a village with fixed base productivity and graphics. Only the id, befriend
        // cost multiplier, trades, contracts, lendable products, starting reputation and adoption
        // flag vary per call.
        void AddVillage(
            EntityProto.ID id,
            Percent befriendCostMult,
            ImmutableArray<QuickTradePairProto> quickTrades,
            ImmutableArray<ContractProto> contracts,
            ImmutableArray<WorldMapVillageProto.ProductToLend> productsToLend,
            int startingReputation = 0,
            bool popsAdoptionEnabled = true) {
            // The adoption flag is passed as the third constructor argument: 1 when enabled, -1
            // when disabled.
            protosDb.Add(new WorldMapVillageProto(
                id,
                settlementStr,
                popsAdoptionEnabled ? 1 : -1,
                startingReputation: startingReputation,
                baseProductivity: 0.25.Upoints(),
                befriendCostPerLevel: level => {
                    // Levels 1 and below all cost the base 80 construction parts 2; at the 250%
                    // multiplier used below, that is 200 parts.
                    if (level <= 1) {
                        return new AssetValue(cp2.WithQuantity(80)).ScaledBy(befriendCostMult);
                    }
                    // Level 2 costs 120 parts 2 (300 at 250%), and level 3 switches to 100 parts 3
                    // (250). Every level from 4 up costs 140 parts 3 (350).
                    switch (level) {
                        case 2: return new AssetValue(cp2.WithQuantity(120)).ScaledBy(befriendCostMult);
                        case 3: return new AssetValue(cp3.WithQuantity(100)).ScaledBy(befriendCostMult);
                        default: return new AssetValue(cp3.WithQuantity(140)).ScaledBy(befriendCostMult);
                    }
                },
                quickTrades: quickTrades,
                contracts: contracts,
                productsToLend: productsToLend,
                gfx: new WorldMapEntityProto.Gfx(
                    "Assets/Unity/UserInterface/WorldMap/VillageBig.svg",
                    "Assets/Unity/UserInterface/WorldMap/Village.svg"
                )));
        }

        // Registers a contract and returns it, so each call can go straight into a village's
        // contract list. The id is built from the bought and the paid product ids, so two
        // contracts with the same pair of products get the same id.
        ContractProto Contract(
            ProductProto.ID productToPayWith,
            int quantityToPayWith,
            ProductProto.ID productToBuy,
            int quantityToBuy,
            double per100Quantity,
            double perMonth,
            int minReputation) {
            return protosDb.Add(new ContractProto(
                new Proto.ID("Contract_" + productToBuy.Value + "_For_" + productToPayWith.Value),
                productToBuy: protosDb.GetOrThrow<ProductProto>(productToBuy).WithQuantity(quantityToBuy),
                productToPayWith: protosDb.GetOrThrow<ProductProto>(productToPayWith).WithQuantity(quantityToPayWith),
                perMonth: perMonth.Upoints(),
                per100Quantity: per100Quantity.Upoints(),
                minReputation: minReputation));
        }

        // Settlement8 has no quick trades or lendable products, starts at reputation 0 and has
        // adoption disabled. Its contracts unlock at reputation 1, 2, 2 and 3. For example, the
        // first pays 40 rock to buy 60 fruit, with per-100-quantity 0.1 and per-month 0.3.
        AddVillage(Ids.World.Settlements.Settlement8, 250.Percent(), ImmutableArray.Empty, ImmutableArray.Create(
            Contract(Products.Rock, 40, Products.Fruit, 60, 0.1, 0.3, 1),
            Contract(Products.Dirt, 10, Products.Corn, 35, 0.12, 0.4, 2),
            Contract(Products.Sludge, 1, Products.Potato, 1, 0.12, 0.4, 2),
            Contract(Products.Plutonium, 10, Products.CoreFuel, 50, 0.12, 0.4, 3)),  // PU->CF
            ImmutableArray.Empty, 0, popsAdoptionEnabled: false);
    }
}
