// Stand-in for the game's vectors (not the game's code): two ints.
namespace Mafi
{
    public readonly struct Vector2i
    {
        public readonly int X;
        public readonly int Y;

        public Vector2i(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override string ToString() => $"({X}, {Y})";
    }
}
