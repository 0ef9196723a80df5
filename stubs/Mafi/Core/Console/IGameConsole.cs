// Stand-in for the game's console (not the game's code).
namespace Mafi.Core.Console
{
    public interface IGameConsole
    {
        void WriteLine(string line);
    }
}
