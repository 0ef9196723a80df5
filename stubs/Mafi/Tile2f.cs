// Stand-in for the game's basic types (not the game's code): a point on the map, in tiles.
namespace Mafi
{
    public readonly struct Tile2f
    {
        public readonly Fix32 X;
        public readonly Fix32 Y;

        public Tile2f(Fix32 x, Fix32 y) { X = x; Y = y; }

        public override string ToString() => $"({X}, {Y})";
    }
}
