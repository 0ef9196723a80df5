// Stand-in for the game's dependency resolver (not the game's code): a new instance of T, not the shared one.
namespace Mafi
{
    public class NewInstanceOf<T> where T : class
    {
        public readonly T Instance;

        public NewInstanceOf(T instance)
        {
            Instance = instance;
        }
    }
}
