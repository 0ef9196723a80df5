// Stand-in for the base game's rails (not the game's code): the prefabs of plain rails.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Base.Prototypes.Trains
{
    public static class TrainTracksData
    {
        public static readonly ImmutableArray<string> TRACK_RAIL_ONLY_PREFABS = ImmutableArray.Create("Assets/Base/Trains/Tracks/RailOnly.prefab");
    }
}
