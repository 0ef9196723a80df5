// Stand-in for the game's roads (not the game's code): a proto whose entities are part of the road graph.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Roads
{
    public interface IRoadGraphEntityProto
    {
        ImmutableArray<RoadLaneMetadata> LanesData { get; }
    }
}
