// Stand-in for the game's factories (not the game's code): makes a result from what it is given.
namespace Mafi
{
    public interface IFactory<in T, out TResult>
    {
        TResult Create(T arg);
    }

    public interface IFactory<in T1, in T2, out TResult>
    {
        TResult Create(T1 arg1, T2 arg2);
    }
}
