// Stand-in for the game's roads (not the game's code): the direction of a lane end, as the signs of x and y.
namespace Mafi.Core.Roads
{
    public readonly struct RoadGraphNodeDirection
    {
        public readonly Vector2i DirectionSigns;

        public RoadGraphNodeDirection(Vector2i directionSigns) { DirectionSigns = directionSigns; }

        public override string ToString() => DirectionSigns.ToString();
    }
}
