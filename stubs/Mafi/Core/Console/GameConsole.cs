// Stand-in for the game's console (not the game's code): what is written goes to the log's output.
namespace Mafi.Core.Console
{
    [GlobalDependency(RegistrationMode.AsAllInterfaces)]
    public class GameConsole : IGameConsole
    {
        public void WriteLine(string line) => Log.Output.WriteLine(line);
    }
}
