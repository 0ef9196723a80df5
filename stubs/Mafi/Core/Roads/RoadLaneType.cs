// Stand-in for the game's roads (not the game's code): the kind of road a lane end lies on.
namespace Mafi.Core.Roads
{
    public enum RoadLaneType
    {
        None,
        Ground,
        Road,
        GroundRoad,
        ElevatedRoad,
        WithWalls,
    }
}
