/*
 * Reworks the base game's ship research line and then extends it with new tiers. RegisterData
 * first moves existing ship nodes and rewires their parents in place through reflection-style
 * setters, then builds new nodes with the registrator's builder. The result is one row at grid
 * height 54: base nodes run from ShipWeapons at x 44 through ShipWeapons3 at x 116, followed by
 * new armor, bridge, engine, weapons and fuel tank tiers up to x 172, each hung under the one
 * before it. Two more nodes, a cargo ship drydock and a second shipyard, sit at height 15 under
 * the cargo depot node.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Fleet;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Unity.Ui.Library;
using static COIExtended.Core.Research.ResearchNodeProtoBuilderExtensions;

namespace COIExtended.Core.Research
{
    /// <summary>
    /// Implements IModData and holds no fields, so its two steps share state only through the
    /// prototype database reached from the registrator.
    /// </summary>
    public class FleetResearchData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb protosDb = registrator.PrototypesDb;
            // Base nodes are changed before any new node is built. The new chain begins under
            // ShipWeapons3, which this step moves to x 116 and gives the parents ShipRadar2 and
            // ResearchLab4.
            adjustOldNodes(protosDb);
            registerNewNodes(registrator);
        }
        /// <summary>
        /// Looks up fourteen base nodes by id, each with GetOrThrow; all lookups come before any
        /// write, so a missing id throws before anything is changed. It then sets GridPosition on
        /// ten of the nodes and m_parents on eight, addressing each member by its name. Each
        /// m_parents write assigns a new Lyst holding only the listed nodes, so parents the node
        /// had before are no longer in that list. Steel smelting, CP3 packing and the two research
        /// labs are fetched only to serve as new parents.
        /// </summary>
        public void adjustOldNodes(ProtosDb protosDb)
        {
            var steelSmeltingNode = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.SteelSmelting
            ); // Mafi.Base.Ids.Research.SteelSmelting
            var packingNode = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.Cp3Packing
            ); // Mafi.Base.Ids.Research.Cp3Packing
            var shipRadarNode = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipRadar
            ); // Mafi.Base.Ids.Research.ShipRadar
            var shipArmorNode = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipArmor
            ); // Mafi.Base.Ids.Research.ShipArmor
            var shipArmor2Node = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipArmor2
            ); // Mafi.Base.Ids.Research.ShipArmor2
            var shipFuelTankNode = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipFuelTankUpgrade
            ); // Mafi.Base.Ids.Research.ShipFuelTankUpgrade
            var shipEngine2Node = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.Engine2
            ); // Mafi.Base.Ids.Research.Engine2
            var shipEngine3Node = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.Engine3
            ); // Mafi.Base.Ids.Research.Engine3
            var researchLab3 = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ResearchLab3
            ); // Mafi.Base.Ids.Research.ResearchLab3
            var researchLab4 = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ResearchLab4
            ); // Mafi.Base.Ids.Research.ResearchLab4
            var shipWeaponsNode = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipWeapons
            ); // Mafi.Base.Ids.Research.ShipWeapons
            var shipWeapons2Node = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipWeapons2
            ); // Mafi.Base.Ids.Research.ShipWeapons2
            var shipWeapons3Node = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipWeapons3
            ); // Mafi.Base.Ids.Research.ShipWeapons3
            var shipRadar2Node = protosDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipRadar2
            ); // Mafi.Base.Ids.Research.ShipRadar2
            // ShipArmor and ShipWeapons only move and keep their parent lists. Weapons at x 44,
            // armor at x 48 and radar at x 52 sit four units apart at the start of row 54.
            shipArmorNode.UniversalSetPrivateProperty("GridPosition", new Vector2i(48, 54));
            shipWeaponsNode.UniversalSetPrivateProperty("GridPosition", new Vector2i(44, 54));
            shipRadarNode.UniversalSetPrivateProperty("GridPosition", new Vector2i(52, 54));
            // Radar now depends on steel smelting alone.
            shipRadarNode.UniversalSetPrivateProperty(
                "m_parents",
                new Mafi.Collections.Lyst<ResearchNodeProto> { steelSmeltingNode }
            );
            // The fuel tank upgrade moves to x 56 and now depends on CP3 packing alone.
            shipFuelTankNode.UniversalSetPrivateProperty("GridPosition", new Vector2i(56, 54));
            shipFuelTankNode.UniversalSetPrivateProperty(
                "m_parents",
                new Mafi.Collections.Lyst<ResearchNodeProto> { packingNode }
            );
            // Engine II takes two parents, research lab 3 and the relocated fuel tank node. The
            // lists hold node objects rather than ids, so the order of these writes among
            // themselves does not change the result.
            shipEngine2Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(76, 54));
            shipEngine2Node.UniversalSetPrivateProperty(
                "m_parents",
                new Mafi.Collections.Lyst<ResearchNodeProto> { researchLab3, shipFuelTankNode }
            );
            // Armor II now hangs under Weapons II, which hangs under Engine II. This gives the
            // chain Engine II at x 76, then Weapons II at x 88, Armor II at x 96 and Radar II at x
            // 104. The writes are not in chain order, which works because each one sets only that
            // node's own fields.
            shipArmor2Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(96, 54));
            shipArmor2Node.UniversalSetPrivateProperty(
                "m_parents",
                new Mafi.Collections.Lyst<ResearchNodeProto> { shipWeapons2Node }
            );
            shipWeapons2Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(88, 54));
            shipWeapons2Node.UniversalSetPrivateProperty(
                "m_parents",
                new Mafi.Collections.Lyst<ResearchNodeProto> { shipEngine2Node }
            );
            // Radar II follows Armor II and becomes the shared parent of Engine III and Weapons
            // III below.
            shipRadar2Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(104, 54));
            shipRadar2Node.UniversalSetPrivateProperty(
                "m_parents",
                new Mafi.Collections.Lyst<ResearchNodeProto> { shipArmor2Node }
            );
            shipEngine3Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(112, 54));
            shipEngine3Node.UniversalSetPrivateProperty(
                "m_parents",
                new Mafi.Collections.Lyst<ResearchNodeProto> { shipRadar2Node }
            );
            // Besides moving, Engine III takes its research duration from ResearchCosts.Engine3
            // converted with Months(). This write uses SetPrivateProperty rather than the
            // Universal variant used for the other writes.
            shipEngine3Node.SetPrivateProperty("ResearchDuration", ResearchCosts.Engine3.Months());
            // Weapons III at x 116 needs both Radar II and research lab 4. Its duration is set the
            // same way, from ResearchCosts.ShipWeapons3.
            shipWeapons3Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(116, 54));
            shipWeapons3Node.UniversalSetPrivateProperty(
                "m_parents",
                new Mafi.Collections.Lyst<ResearchNodeProto> { shipRadar2Node, researchLab4 }
            );
            shipWeapons3Node.SetPrivateProperty("ResearchDuration", ResearchCosts.ShipWeapons3.Months());
        }

        /// <summary>
        /// Builds ten new nodes. Eight form a single chain: Armor III under ShipWeapons3, Bridge IV
        /// under Armor III plus aluminum smelting, Engine IV, Weapons IV plus research lab 5, Armor
        /// IV plus titanium smelting, the mega fuel tank, Engine V and Weapons V. Each node is
        /// fetched back by its id right after its own BuildAndAdd and then used as the next node's
        /// parent, so these blocks must stay in this order. The last two nodes depend only on the
        /// base cargo depot.
        /// </summary>
        public void registerNewNodes(ProtoRegistrator registrator)
        {
            // Ship Armor III
            var shipWeapons3 = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ShipWeapons3
            ); // Mafi.Base.Ids.Research.ShipWeapons3
            var cpPacking = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.CpPacking
            ); // Mafi.Base.Ids.Research.CpPacking
            // The cargo depot is the only parent of the two nodes at the end of this method, which
            // sit at height 15, away from the ship row.
            var cargoDepot = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.CargoDepot
            ); // Mafi.Base.Ids.Research.CargoDepot
            // Each ship node unlocks ship parts rather than buildings or recipes. Armor III
            // continues the row at x 124, eight units past Weapons III.
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Ship Armor III",
                    Ids.Research.ShipArmor3,
                    ResearchCosts.ShipArmor3,
                    "title of a research node in the research tree")
                .Description(
                    "Ship Armor III research unlocks advanced battleship armor using cutting-edge metallurgical techniques, significantly enhancing durability against enemy fire. It ensures vessels withstand intense combat and harsh seas, protecting critical maritime operations. This upgrade strengthens your fleet’s resilience for prolonged naval engagements.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(124, 54))
                .AddParents(new ResearchNodeProto[] { shipWeapons3 })
                .AddShipPartToUnlock(Ids.World.Fleet.Armor.ArmorT3)
                .BuildAndAdd();
            // Fetched back from the database to serve as the next node's parent. This throws if
            // BuildAndAdd did not store the node under Ids.Research.ShipArmor3.
            var shipArmor3 =
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.ShipArmor3);
            // Ship Bridge IV
            var aluminumSmelting = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.AluminumSmelting
            ); // Mafi.Base.Ids.Research.AluminumSmelting
            // The title reads bridge while the id is ShipRadar3. The node unlocks BridgeT4 and
            // needs aluminum smelting as well as Armor III.
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Ship bridge IV",
                    Ids.Research.ShipRadar3,
                    ResearchCosts.ShipRadar3,
                    "title of a research node in the research tree")
                .Description(
                    "Ship Bridge IV research introduces advanced radar systems with superior electronics, improving navigation and enemy detection for battleships. It enhances tactical coordination, ensuring safer and more precise maritime operations. This upgrade is vital for commanding complex naval strategies.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(132, 54))
                .AddParents(new ResearchNodeProto[] { shipArmor3, aluminumSmelting })
                .AddShipPartToUnlock(Ids.World.Fleet.Bridges.BridgeT4)
                .BuildAndAdd();
            // Parent of Engine IV, which is placed eight units further along at x 140.
            var shipRadar3 =
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.ShipRadar3);

            // Ship Engine IV
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Ship engine IV",
                    Ids.Research.Engine4,
                    ResearchCosts.Engine4,
                    "title of a research node in the research tree")
                .Description(
                    "Ship Engine IV research delivers a high-efficiency engine through compact engineering, boosting battleship speed and maneuverability. It powers vessels for extended combat missions, enhancing fleet responsiveness. This upgrade drives faster, more reliable naval operations.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(140, 54))
                .AddParents(new ResearchNodeProto[] { shipRadar3 })
                .AddShipPartToUnlock(Ids.World.Fleet.Engines.EngineT4)
                .BuildAndAdd();
            // Engine IV becomes one of the two parents of Weapons IV; research lab 5 is the other.
            var shipEngine4 =
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.Engine4);
            // Ship Weapons IV
            var researchLab5 = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.ResearchLab5
            ); // Mafi.Base.Ids.Research.ResearchLab5
            // Weapons IV unlocks two parts, Gun4 and Gun4Rear. It jumps to x 152, twelve units
            // past Engine IV, where the other steps in this row are four or eight.
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Ship weapons IV",
                    Ids.Research.ShipWeapons4,
                    ResearchCosts.ShipWeapons4,
                    "title of a research node in the research tree")
                .Description(
                    "Ship Weapons IV research equips battleships with powerful weaponry, leveraging advanced gunpowder technology for devastating combat strength. It ensures superiority in naval battles, securing critical sea routes. This upgrade bolsters your fleet’s offensive capabilities.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(152, 54))
                .AddParents(new ResearchNodeProto[] { shipEngine4, researchLab5 })
                .AddShipPartToUnlock(Ids.World.Fleet.Weapons.Gun4)
                .AddShipPartToUnlock(Ids.World.Fleet.Weapons.Gun4Rear)
                .BuildAndAdd();
            // Parent of Armor IV, which is placed at x 160.
            var shipWeapons4 =
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.ShipWeapons4);
            // Titanium smelting is the second parent of Armor IV, next to Weapons IV.
            var titaniumSmelting = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                Mafi.Base.Ids.Research.TitaniumSmelting
            ); // Mafi.Base.Ids.Research.TitaniumSmelting
            // Ship Armor IV
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Armor IV",
                    Ids.Research.ShipArmor4,
                    ResearchCosts.ShipArmor4,
                    "title of a research node in the research tree")
                .Description(
                    "Armor IV research provides battleships with exceptionally resilient armor through innovative alloy compositions, offering unmatched protection. It fortifies vessels against extreme combat and environmental threats, ensuring mission success. Requiring titanium advancements, this upgrade secures your fleet’s dominance.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(160, 54))
                .AddParents(new ResearchNodeProto[] { shipWeapons4, titaniumSmelting })
                .AddShipPartToUnlock(Ids.World.Fleet.Armor.ArmorT4)
                .BuildAndAdd();
            // Armor IV becomes the only parent of the mega fuel tank node at x 164.
            var shipArmor4 =
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.ShipArmor4);

            // Ship Fuel Tank III
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Mega fuel tank",
                    Ids.Research.ShipFuelTankUpgrade2,
                    ResearchCosts.ShipFuelTankUpgrade2,
                    "title of a research node in the research tree")
                .Description(
                    "Mega Fuel Tank research unlocks a high-capacity fuel tank design, enabling battleships to undertake longer missions without refueling. It supports extended naval campaigns, enhancing strategic flexibility. This upgrade ensures your fleet’s endurance in prolonged conflicts.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(164, 54))
                .AddParents(new ResearchNodeProto[] { shipArmor4 })
                .AddShipPartToUnlock(Ids.World.Fleet.FuelTanks.FuelTankT2)
                .BuildAndAdd();
            // Looked up by Ids.Research.ShipFuelTankUpgrade2, the id this node was built with, and
            // used as the only parent of Engine V.
            var shipFuelTank2 =
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                    Ids.Research.ShipFuelTankUpgrade2
                );
            // Ship Engine V
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Ship engine V",
                    Ids.Research.Engine5,
                    ResearchCosts.Engine5,
                    "title of a research node in the research tree")
                .Description(
                    "Ship Engine V research integrates next-generation compact technologies for an ultra-efficient engine, maximizing battleship speed and range. It empowers top-tier vessels to outmaneuver opponents in critical naval operations. It ensures unmatched performance for your fleet’s most demanding battles.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(168, 54))
                .AddParents(new ResearchNodeProto[] { shipFuelTank2 })
                .AddShipPartToUnlock(Ids.World.Fleet.Engines.EngineT5)
                .BuildAndAdd();
            // Engine V is the parent of Weapons V, which ends the chain at x 172. Weapons V is not
            // looked up again, since no node here hangs under it.
            var shipEngine5 =
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.Engine5);
            // Ship Weapons V
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Ship weapons V",
                    Ids.Research.ShipWeapons5,
                    ResearchCosts.ShipWeapons5,
                    "title of a research node in the research tree")
                .Description(
                    "Ship Weapons V research deploys state-of-the-art weaponry with refined gunpowder innovations, delivering unparalleled firepower for battleship supremacy. It secures naval dominance, protecting key maritime routes from all threats. This upgrade ensures your fleet’s overwhelming combat strength.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(172, 54))
                .AddParents(new ResearchNodeProto[] { shipEngine5 })
                .AddShipPartToUnlock(Ids.World.Fleet.Weapons.Gun5)
                .AddShipPartToUnlock(Ids.World.Fleet.Weapons.Gun5Rear)
                .BuildAndAdd();
            // Cargo Ship Drydock
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Cargo Ship Drydock",
                    Ids.Research.CargoShipDrydock,
                    ResearchCosts.CargoShipDrydock,
                    "title of a research node in the research tree")
                .Description(
                    "Cargo Ship Drydock research enables construction of dedicated cargo ships, expanding your fleet’s capacity for resource transport to support naval operations. It unlocks specialized drydocks, streamlining shipbuilding for logistical efficiency. This upgrade bolsters your factory’s maritime supply chain.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(44, 15))
                .AddParents(new ResearchNodeProto[] { cargoDepot })
                .AddMachineToUnlock(Ids.Machines.CargoShipDrydock)
                .BuildAndAdd();
            // Shipyard II
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Shipyard II",
                    Ids.Research.ShipyardT2,
                    ResearchCosts.ShipyardT2,
                    "title of a research node in the research tree")
                .Description(
                    "Shipyard II research upgrades shipyards with advanced input and output ports, enhancing construction efficiency for battleships. It streamlines production, supporting rapid combat fleet expansion.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(48, 15))
                .AddParents(new ResearchNodeProto[] { cargoDepot })
                .AddLayoutEntityToUnlock(Ids.Buildings.ShipyardAdvanced)
                .BuildAndAdd();
        }
    }
}
