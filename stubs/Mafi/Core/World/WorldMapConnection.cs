// Stand-in for the game's world map (not the game's code): a route between two locations,
// the same route whichever end it is given from.
using System;

namespace Mafi.Core.World
{
    public class WorldMapConnection : IEquatable<WorldMapConnection>
    {
        public readonly WorldMapLocation Location1;
        public readonly WorldMapLocation Location2;

        public WorldMapConnection(WorldMapLocation location1, WorldMapLocation location2)
        {
            Location1 = location1;
            Location2 = location2;
        }

        public bool Equals(WorldMapConnection other)
            => other != null && ((Location1 == other.Location1 && Location2 == other.Location2) || (Location1 == other.Location2 && Location2 == other.Location1));
        public override bool Equals(object obj) => Equals(obj as WorldMapConnection);
        public override int GetHashCode() => Location1.GetHashCode() ^ Location2.GetHashCode();
        public override string ToString() => $"{Location1.Id}-{Location2.Id}";
    }
}
