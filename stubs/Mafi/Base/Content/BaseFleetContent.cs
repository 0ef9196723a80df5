// Stand-in for the base game's content (not the game's code): the ship parts of the base game,
// the starting Patrol hull with its groups of parts, and the player's ship.
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Core.Fleet;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class BaseFleetContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            var gfx = new FleetEntityGfx("Assets/World/Icons/Part.png");
            int tier = 0;
            foreach (var id in new[] { Ids.Fleet.Engines.EngineT1, Ids.Fleet.Engines.EngineT2, Ids.Fleet.Engines.EngineT3 })
            {
                tier++;
                db.Add(new FleetEnginePartProto(id, Proto.CreateStr(id, id.Value), AssetValue.Empty, tier.ToFix32(), Fix32.FromInt(10 * tier),
                    new Quantity(80 * tier), 15 * tier, gfx));
            }
            tier = 0;
            foreach (var id in new[] { Ids.Fleet.Bridges.BridgeT1, Ids.Fleet.Bridges.BridgeT2, Ids.Fleet.Bridges.BridgeT3 })
            {
                tier++;
                db.Add(new FleetBridgePartProto(id, Proto.CreateStr(id, id.Value), AssetValue.Empty, new UpgradableIntProto(500 * tier),
                    new UpgradableIntProto(tier), 10 * tier, new FleetBridgePartProto.Gfx("", "")));
            }
            db.Add(new UpgradeHullProto(Ids.Fleet.Armor.ArmorT1, "ArmorT1", AssetValue.Empty, new UpgradableIntProto(300), new UpgradableIntProto(10), gfx));
            db.Add(new UpgradeHullProto(Ids.Fleet.Armor.ArmorT2, "ArmorT2", AssetValue.Empty, new UpgradableIntProto(600), new UpgradableIntProto(20), gfx));
            db.Add(new FleetFuelTankPartProto(Ids.Fleet.FuelTanks.FuelTankT1, "FuelTankT1", AssetValue.Empty, new Quantity(160), gfx));
            foreach (var id in new[] { Ids.Fleet.Weapons.Gun1, Ids.Fleet.Weapons.Gun2, Ids.Fleet.Weapons.Gun3,
                         Ids.Fleet.Weapons.Gun1Rear, Ids.Fleet.Weapons.Gun2Rear, Ids.Fleet.Weapons.Gun3Rear })
                db.Add(new FleetWeaponProto(id, Proto.CreateStr(id, id.Value)));

            FleetEntityHullProto patrol = registrator.FleetEntityHullProtoBuilder.Start("Patrol", Ids.Fleet.Hulls.Patrol)
                .SetHullHp(600)
                .AddEngineUpgradeGroup(Ids.Fleet.Engines.EngineT1, Ids.Fleet.Engines.EngineT2, Ids.Fleet.Engines.EngineT3)
                .AddWeaponsGroup(1, true, new FleetEntityPartProto.ID[] { Ids.Fleet.Weapons.Gun1, Ids.Fleet.Weapons.Gun2, Ids.Fleet.Weapons.Gun3 }, "WpnFront")
                .AddWeaponsGroup(1, false, new FleetEntityPartProto.ID[] { Ids.Fleet.Weapons.Gun1Rear, Ids.Fleet.Weapons.Gun2Rear, Ids.Fleet.Weapons.Gun3Rear }, "WpnRear")
                .AddHullUpgradesGroup(2, Ids.Fleet.Armor.ArmorT1, Ids.Fleet.Armor.ArmorT2)
                .AddRadarUpgradeGroup(Ids.Fleet.Bridges.BridgeT1, Ids.Fleet.Bridges.BridgeT2, Ids.Fleet.Bridges.BridgeT3)
                .AddFuelTankUpgradeGroup(Ids.Fleet.FuelTanks.FuelTankT1)
                .BuildAndAdd();
            db.Add(new BattleShipProto(IdsCore.World.Fleet, Proto.CreateStr(IdsCore.World.Fleet, "Battleship"), patrol));
        }
    }
}
