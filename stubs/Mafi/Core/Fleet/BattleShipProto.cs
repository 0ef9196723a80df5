// Stand-in for the game's fleet (not the game's code): the player's ship and the hull it starts with.
using Mafi.Core.Entities;

namespace Mafi.Core.Fleet
{
    public class BattleShipProto : EntityProto
    {
        public FleetEntityHullProto InitialHullProto { get; private set; }

        public BattleShipProto(ID id, Str strings, FleetEntityHullProto initialHullProto) : base(id, strings)
        {
            InitialHullProto = initialHullProto;
        }
    }
}
