// Stand-in for the game's 2D vector of fixed-point numbers (not the game's code).
namespace Mafi
{
    public readonly struct Vector2f
    {
        public readonly Fix32 X;
        public readonly Fix32 Y;

        public Vector2f(Fix32 x, Fix32 y) { X = x; Y = y; }

        public override string ToString() => $"({X}, {Y})";
    }
}
