// Stand-in for the game's fleet (not the game's code): a name and the ships added to it.
using System.Collections.Generic;
using System.Linq;

namespace Mafi.Core.Fleet
{
    public class BattleFleet
    {
        public readonly string Name;
        private readonly List<FleetEntity> m_entities = new List<FleetEntity>();

        public BattleFleet(string name) { Name = name; }

        public IReadOnlyList<FleetEntity> Entities => m_entities;

        public void AddEntity(FleetEntity entity) => m_entities.Add(entity);

        public override string ToString() => $"{Name}: score {m_entities.Sum(e => e.GetBattleScore())}, ships {string.Join(", ", m_entities)}";
    }
}
