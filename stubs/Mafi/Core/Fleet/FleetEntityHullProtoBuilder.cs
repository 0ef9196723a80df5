// Stand-in for the game's hull builder (not the game's code): collects the hull's stats and its
// groups of parts; BuildAndAdd adds each group (named after the hull) and then the hull.
using System.Linq;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Economy;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Fleet
{
    /// <summary>
    /// Start hands out a State whose chained setters return that same State. Each group call
    /// records an ID made of the hull ID, "Hull" and a group name, so hull "Ship" gives
    /// "ShipHullGunsGroup_1" for its first weapons group. AddHullUpgradesGroup records one group
    /// per slot.
    /// </summary>
    public class FleetEntityHullProtoBuilder
    {
        private readonly ProtosDb m_protosDb;

        public FleetEntityHullProtoBuilder(ProtosDb protosDb) { m_protosDb = protosDb; }

        public State Start(string name, FleetEntityHullProto.ID id) => new State(m_protosDb, name, id);

        public class State
        {
            private readonly ProtosDb m_protosDb;
            private readonly string m_name;
            private readonly FleetEntityHullProto.ID m_id;
            private int m_battlePriority;
            private int m_hitChanceWeight;
            private int m_extraRoundsToEscape;
            private int m_hullHp;
            private AssetValue m_value = AssetValue.Empty;
            private FleetEntityHullProto.Gfx m_gfx;
            private readonly Lyst<(string Id, FleetEntityPartProto.ID[] Parts)> m_groups = new Lyst<(string, FleetEntityPartProto.ID[])>();
            private int m_gunsGroups;

            public State(ProtosDb protosDb, string name, FleetEntityHullProto.ID id)
            {
                m_protosDb = protosDb;
                m_name = name;
                m_id = id;
            }

            public State SetBattlePriority(int priority) { m_battlePriority = priority; return this; }
            public State SetHitChanceWeight(int weight) { m_hitChanceWeight = weight; return this; }
            public State SetExtraRoundsToEscape(int rounds) { m_extraRoundsToEscape = rounds; return this; }
            public State SetHullHp(int hp) { m_hullHp = hp; return this; }
            public State SetHullValue(AssetValue value) { m_value = value; return this; }
            public State SetHullGraphics(FleetEntityHullProto.Gfx gfx) { m_gfx = gfx; return this; }

            public State AddEngineUpgradeGroup(params FleetEntityPartProto.ID[] parts) => group("EngineUpgradeGroup", parts);

            public State AddWeaponsGroup(int slots, bool isFront, FleetEntityPartProto.ID[] parts, string submodelName)
                => group($"GunsGroup_{++m_gunsGroups}", parts);

            public State AddHullUpgradesGroup(int slots, params FleetEntityPartProto.ID[] parts)
            {
                for (int i = 0; i < slots; i++)
                    group($"HullUpgradesGroup_{i}", parts);
                return this;
            }

            public State AddRadarUpgradeGroup(params FleetEntityPartProto.ID[] parts) => group("RadarUpgradeGroup", parts);

            public State AddFuelTankUpgradeGroup(params FleetEntityPartProto.ID[] parts) => group("FuelTankUpgradeGroup", parts);

            private State group(string name, FleetEntityPartProto.ID[] parts)
            {
                m_groups.Add((m_id.Value + "Hull" + name, parts));
                return this;
            }

            /// <summary>
            /// Part IDs are looked up only here, so every part must be in the ProtosDb by the time
            /// this runs; all groups are added before the hull.
            /// </summary>
            public FleetEntityHullProto BuildAndAdd()
            {
                var groups = m_groups.Select(g => m_protosDb.Add(new FleetPartsGroupProto(new Proto.ID(g.Id),
                    g.Parts.Select(p => m_protosDb.GetOrThrow<FleetEntityPartProto>(p)).ToImmutableArray()))).ToImmutableArray();
                var hull = new FleetEntityHullProto(m_id, Proto.CreateStr(m_id, m_name))
                {
                    BattlePriority = m_battlePriority,
                    HitChanceWeight = m_hitChanceWeight,
                    ExtraRoundsToEscape = m_extraRoundsToEscape,
                    HullHp = m_hullHp,
                    HullValue = m_value,
                    Graphics = m_gfx,
                    PartsGroups = groups,
                };
                return m_protosDb.Add(hull);
            }
        }
    }
}
