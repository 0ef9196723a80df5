// Stand-in for the game (not the game's code): the settlements of the game.
using System.Collections.Generic;
using Mafi.Collections;
using Mafi.Serialization;

namespace Mafi.Core.Buildings.Settlements
{
    [GenerateSerializer]
    public class SettlementsManager
    {
        private readonly Lyst<Settlement> m_settlements = new Lyst<Settlement>();

        public IEnumerable<Settlement> Settlements => m_settlements;

        internal Settlement Add(Settlement settlement)
        {
            m_settlements.Add(settlement);
            return settlement;
        }
    }
}
