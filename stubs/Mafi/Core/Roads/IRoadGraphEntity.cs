// Stand-in for the game's roads (not the game's code): an entity that is part of the road graph.
namespace Mafi.Core.Roads
{
    public interface IRoadGraphEntity
    {
        IRoadGraphEntityProto RoadProto { get; }
    }
}
