// Stand-in for the game's basic types (not the game's code): Min and Max on numbers.
namespace Mafi
{
    public static class MathExtensions
    {
        public static int Min(this int value, int other) => value < other ? value : other;
        public static int Max(this int value, int other) => value > other ? value : other;
    }
}
