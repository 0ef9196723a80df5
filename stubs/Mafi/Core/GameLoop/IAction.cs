// Stand-in for the game's loop (not the game's code): something that acts on a value.
namespace Mafi.Core.GameLoop
{
    public interface IAction<in T>
    {
        void Invoke(T value);
    }
}
