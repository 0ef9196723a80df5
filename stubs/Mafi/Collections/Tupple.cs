// Stand-in for the game's tuple (not the game's code): three values held as given.
namespace Mafi.Collections
{
    public readonly struct Tupple<T1, T2, T3>
    {
        public readonly T1 First;
        public readonly T2 Second;
        public readonly T3 Third;

        public Tupple(T1 first, T2 second, T3 third) { First = first; Second = second; Third = third; }

        public override string ToString() => $"({First}, {Second}, {Third})";
    }

    public static class Tupple
    {
        public static Tupple<T1, T2, T3> Create<T1, T2, T3>(T1 first, T2 second, T3 third) => new Tupple<T1, T2, T3>(first, second, third);
    }
}
