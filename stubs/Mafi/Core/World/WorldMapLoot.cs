// Stand-in for the game's world map (not the game's code): what exploring a location gives.
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Economy;
using Mafi.Core.Research;

namespace Mafi.Core.World
{
    public class WorldMapLoot
    {
        public AssetValue Products;
        public ImmutableArray<TechnologyProto> ProtosToUnlock;

        public override string ToString()
            => string.Join("; ", new[] { Products?.ToString(), ProtosToUnlock.IsEmpty ? null : "unlocks " + ProtosToUnlock }
                .Where(s => !string.IsNullOrEmpty(s)));
    }
}
