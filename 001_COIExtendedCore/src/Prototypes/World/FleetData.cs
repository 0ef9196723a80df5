/*
 * Registers extra fleet parts (armour, guns, engines, a fuel tank and a bridge) and rescales the
 * fuel efficiency of the three existing engines to the generated map size. It then removes the
 * stock Patrol hull and its upgrade-group protos and rebuilds a hull under the same ID. The
 * rebuilt hull's groups list both base-game and newly added part IDs, so it is built only after
 * the new parts are registered. Finally, the battleship proto is pointed at the rebuilt hull and
 * given new display strings, which must happen after BuildAndAdd has produced it.
 */
using COIExtended.Core.RandomWorldGen;
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Core.Fleet;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.World;

namespace COIExtended.Core.Prototypes.World;

/// <summary>
/// Mod data hook whose RegisterData does all of its work in one pass over the shared prototype
/// database.
/// </summary>
public class FleetData : IModData {
    public void RegisterData(ProtoRegistrator registrator) {
        // The same database as registrator.PrototypesDb, which the code below uses
        // interchangeably.
        ProtosDb protosDb = registrator.PrototypesDb;

        // Weapons
        FleetWeaponProto gun3 = protosDb.GetOrThrow<FleetWeaponProto>(Ids.Fleet.Weapons.Gun3);
        // Each tier's cost is a single product, unlike the guns and engines, which may combine
        // several products.
        UpgradeHullProto armorT3 = registrator.PrototypesDb.Add(new UpgradeHullProto(
            Ids.World.Fleet.Armor.ArmorT3,
            "Armor plating III",
            new AssetValue(
                800.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Steel))),
            new UpgradableIntProto(1000),
            new UpgradableIntProto(35),
            new FleetEntityGfx("Assets/World/Icons/Armor3.png")
        ));
        UpgradeHullProto armorT4 = registrator.PrototypesDb.Add(new UpgradeHullProto(
            Ids.World.Fleet.Armor.ArmorT4,
            "Armor plating IV",
            new AssetValue(
                1000.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.TitaniumAlloy))),
            new UpgradableIntProto(1500),
            new UpgradableIntProto(50),
            new FleetEntityGfx("Assets/World/Icons/Armor4.png")
        ));

        // The front and rear variants of a tier share every stat and cost and differ only in ID,
        // name and the graphics slot passed to FleetEntityGfx.
        FleetWeaponProto gun4 = registrator.PrototypesDb.Add(new FleetWeaponProto(
            Ids.World.Fleet.Weapons.Gun4,
            "Guns IV",
            new AssetValue(
                300.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Steel)),
                100.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Aluminum))),
            1350,
            450,
            30,
            22,
            80.Percent(),
            60.Percent(),
            25,
            new FleetEntityGfx("Assets/World/Icons/Gun4.png", "WpnFrontT3")));

        FleetWeaponProto gun5 = registrator.PrototypesDb.Add(new FleetWeaponProto(
            Ids.World.Fleet.Weapons.Gun5,
            "Guns V",
            new AssetValue(
                400.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.TitaniumAlloy))),
            1800,
            600,
            30,
            24,
            85.Percent(),
            65.Percent(),
            30,
            new FleetEntityGfx("Assets/World/Icons/Gun5.png", "WpnFrontT3")));

        // Rear twin of gun4, drawn in the "WpnRearT3" slot; keep its numbers in step with gun4
        // when editing.
        FleetWeaponProto gun4Rear = registrator.PrototypesDb.Add(new FleetWeaponProto(
            Ids.World.Fleet.Weapons.Gun4Rear,
            "Guns IV (Rear)",
            new AssetValue(
                300.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Steel)),
                100.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Aluminum))),
            1350,
            450,
            30,
            22,
            80.Percent(),
            60.Percent(),
            25,
            new FleetEntityGfx("Assets/World/Icons/Gun4.png", "WpnRearT3")));

        FleetWeaponProto gun5Rear = registrator.PrototypesDb.Add(new FleetWeaponProto(
            Ids.World.Fleet.Weapons.Gun5Rear,
            "Guns V (Rear)",
            new AssetValue(
                400.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.TitaniumAlloy))),
            1800,
            600,
            30,
            24,
            85.Percent(),
            65.Percent(),
            30,
            new FleetEntityGfx("Assets/World/Icons/Gun5.png", "WpnRearT3")));

        // Engines
        FleetEnginePartProto engineT1 = protosDb.GetOrThrow<FleetEnginePartProto>(Ids.Fleet.Engines.EngineT1);
        FleetEnginePartProto engineT2 = protosDb.GetOrThrow<FleetEnginePartProto>(Ids.Fleet.Engines.EngineT2);
        FleetEnginePartProto engineT3 = protosDb.GetOrThrow<FleetEnginePartProto>(Ids.Fleet.Engines.EngineT3);
        // Precedence makes this X + Y / 2, not the mean of X and Y; for a 100 by 100 grid, mapSize
        // = 100 + 50 = 150.
        var mapSize = MapGeneratorConfig.Instance.MapGridSizeX + MapGeneratorConfig.Instance.MapGridSizeY / 2;
        // A full tank's range is distPerFuel × FuelCapacity = mapSize × 0.48 for T1, 0.96 for T2
        // and 1.44 for T3, whatever the capacity; e.g. mapSize 150 with capacity 72 gives 150 ×
        // 0.2 × 2.4 / 72 = 1.
        var distPerFuelT1 = ((mapSize * 0.2 * 2.4) / engineT1.FuelCapacity.Value).ToFix32();
        var distPerFuelT2 = ((mapSize * 0.4 * 2.4) / engineT2.FuelCapacity.Value).ToFix32();
        var distPerFuelT3 = ((mapSize * 0.6 * 2.4) / engineT3.FuelCapacity.Value).ToFix32();
        // The engine protos are already registered, so the new value is written onto the existing
        // instances instead of replacing them in the database.
        engineT1.UniversalSetPrivateProperty(nameof(FleetEnginePartProto.DistancePerFuel), distPerFuelT1);
        engineT2.UniversalSetPrivateProperty(nameof(FleetEnginePartProto.DistancePerFuel), distPerFuelT2);
        engineT3.UniversalSetPrivateProperty(nameof(FleetEnginePartProto.DistancePerFuel), distPerFuelT3);

        // Not rescaled by map size like T1–T3; its per-fuel figures are fixed literals.
        FleetEnginePartProto engineT4 = protosDb.Add(new FleetEnginePartProto(
            Ids.World.Fleet.Engines.EngineT4,
            Proto.CreateStr(Ids.World.Fleet.Engines.EngineT4, "Ship engine IV", "Greatly increases speed and range of the ship."),
            new AssetValue(
                480.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Steel)),
                400.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.MechanicalParts)),
                160.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Electronics3)),
                100.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Aluminum))),
            2.5.ToFix32(), Fix32.FromInt(50), 480.Quantity(), 75,
            new FleetEntityGfx("Assets/World/Icons/Engine4.png", "EngineT2")));

        // Like engine IV, reuses the "EngineT2" graphics slot with its own icon.
        FleetEnginePartProto engineT5 = protosDb.Add(new FleetEnginePartProto(
            Ids.World.Fleet.Engines.EngineT5,
            Proto.CreateStr(Ids.World.Fleet.Engines.EngineT5, "Ship engine V", "Greatly increases speed and range of the ship."),
            new AssetValue(
                350.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Steel)),
                250.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.MechanicalParts)),
                80.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Electronics4)),
                300.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.TitaniumAlloy))),
            3.0.ToFix32(), Fix32.FromInt(55), 640.Quantity(), 90,
            new FleetEntityGfx("Assets/World/Icons/Engine5.png", "EngineT2")));

        // Fuel
        FleetFuelTankPartProto tankT2 = protosDb.Add(new FleetFuelTankPartProto(
            Ids.World.Fleet.FuelTanks.FuelTankT2,
            "Mega fuel tank",
            new AssetValue(
                900.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Steel)),
                100.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.TitaniumAlloy))),
            640.Quantity(),
            new FleetEntityGfx("Assets/World/Icons/FuelTank2.png")
        ));

        // Bridges
        FleetBridgePartProto bridgeT3 = protosDb.GetOrThrow<FleetBridgePartProto>(Ids.Fleet.Bridges.BridgeT3);
        // Adds a fourth tier above the stock BridgeT3, listed last in the radar group below, using
        // the T3 battleship prefab for its model.
        FleetBridgePartProto bridgeT4 = protosDb.Add(new FleetBridgePartProto(
            Ids.World.Fleet.Bridges.BridgeT4,
            Proto.CreateStr(Ids.World.Fleet.Bridges.BridgeT4, "Ship bridge IV", "Provides superior radar capabilities."),
            new AssetValue(
                300.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.MechanicalParts)),
                900.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Electronics3)),
                1200.Of(protosDb.GetOrThrow<ProductProto>(Ids.Products.Aluminum))),
            new UpgradableIntProto(3000), new UpgradableIntProto(3), 45,
            new FleetBridgePartProto.Gfx("Assets/Base/Ships/BattleShip/BattleShipT3.prefab", "Assets/World/Icons/Bridge2.png")));

        // Hull
        protosDb.RemoveOrThrow(Ids.Fleet.Hulls.Patrol);
        // Group protos are removed by their literal string IDs, which must exactly match what is
        // registered; RemoveOrThrow fails on any that is absent.
        protosDb.RemoveOrThrow(new Proto.ID("PatrolHullEngineUpgradeGroup"));
        protosDb.RemoveOrThrow(new Proto.ID("PatrolHullGunsGroup_1"));
        protosDb.RemoveOrThrow(new Proto.ID("PatrolHullGunsGroup_2"));
        protosDb.RemoveOrThrow(new Proto.ID("PatrolHullHullUpgradesGroup_0"));
        protosDb.RemoveOrThrow(new Proto.ID("PatrolHullHullUpgradesGroup_1"));
        protosDb.RemoveOrThrow(new Proto.ID("PatrolHullRadarUpgradeGroup"));
        protosDb.RemoveOrThrow(new Proto.ID("PatrolHullFuelTankUpgradeGroup"));
        // Reuses Ids.Fleet.Hulls.Patrol, which is why the old hull was removed first. Each upgrade
        // group lists its parts from lowest to highest tier, and the front and rear weapon groups
        // are told apart by the boolean and their "WpnFrontT0"/"WpnRearT0" slots.
        FleetEntityHullProto patrol = registrator.FleetEntityHullProtoBuilder.Start("Patrol: Battleship", Ids.Fleet.Hulls.Patrol)
                .SetBattlePriority(20)
                .SetHitChanceWeight(9)
                .SetExtraRoundsToEscape(5)
                .SetHullHp(1000)
                .SetHullValue(AssetValue.Empty)
                .SetHullGraphics(new FleetEntityHullProto.Gfx("Assets/Unity/UserInterface/Ship/PatrolHull512x128.png", 57.Percent(), 42.Percent()))
                .AddEngineUpgradeGroup(
                    Ids.Fleet.Engines.EngineT1,
                    Ids.Fleet.Engines.EngineT2,
                    Ids.Fleet.Engines.EngineT3,
                    Ids.World.Fleet.Engines.EngineT4,
                    Ids.World.Fleet.Engines.EngineT5)
                .AddWeaponsGroup(1, true,
                    new FleetEntityPartProto.ID[] { Ids.Fleet.Weapons.Gun1, Ids.Fleet.Weapons.Gun2, Ids.Fleet.Weapons.Gun3, Ids.World.Fleet.Weapons.Gun4, Ids.World.Fleet.Weapons.Gun5 },
                    "WpnFrontT0")
                .AddWeaponsGroup(1, false,
                    new FleetEntityPartProto.ID[] { Ids.Fleet.Weapons.Gun1Rear, Ids.Fleet.Weapons.Gun2Rear, Ids.Fleet.Weapons.Gun3Rear, Ids.World.Fleet.Weapons.Gun4Rear, Ids.World.Fleet.Weapons.Gun5Rear },
                    "WpnRearT0")
                .AddHullUpgradesGroup(2,
                    Ids.Fleet.Armor.ArmorT1, Ids.Fleet.Armor.ArmorT2,
                    Ids.World.Fleet.Armor.ArmorT3, Ids.World.Fleet.Armor.ArmorT4)
                .AddRadarUpgradeGroup(
                    Ids.Fleet.Bridges.BridgeT1,
                    Ids.Fleet.Bridges.BridgeT2,
                    Ids.Fleet.Bridges.BridgeT3,
                    Ids.World.Fleet.Bridges.BridgeT4)
                .AddFuelTankUpgradeGroup(
                    Ids.Fleet.FuelTanks.FuelTankT1,
                    Ids.World.Fleet.FuelTanks.FuelTankT2
                )
                .BuildAndAdd();

        // The string ID used for the new display name is separate from the hull's own ID.
        Proto.Str hullStrings = Proto.CreateStr(new Proto.ID("PlayerHull_COIE"), "Combat Extended Patrol", "Added by COIExtended.World");
        // Private properties are set in place on the existing battleship proto, so anything that
        // reads Strings or InitialHullProto after registration sees the rebuilt Patrol hull.
        BattleShipProto battleShip = protosDb.GetOrThrow<BattleShipProto>(IdsCore.World.Fleet);
        battleShip.UniversalSetPrivateProperty(nameof(BattleShipProto.Strings), hullStrings);
        battleShip.UniversalSetPrivateProperty(nameof(BattleShipProto.InitialHullProto), patrol);

    }
}
