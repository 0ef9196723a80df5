// Stand-in for the game's world map village (not the game's code): a settlement on a location, with
// the quick trades its proto offers.
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.World.QuickTrade;

namespace Mafi.Core.World.Entities
{
    public class WorldMapVillage : WorldMapEntity
    {
        public WorldMapLocation Location { get; }
        public new WorldMapVillageProto Prototype => (WorldMapVillageProto)base.Prototype;
        public ImmutableArray<QuickTradePair> QuickTrades { get; }
        public int Reputation { get; set; }

        public WorldMapVillage(EntityId id, WorldMapVillageProto proto, WorldMapLocation location) : base(id, proto)
        {
            Location = location;
            Reputation = proto.StartingReputation;
            QuickTrades = proto.QuickTrades.Select(q => new QuickTradePair(q)).ToImmutableArray();
        }
    }
}
