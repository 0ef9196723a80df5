// The host's commands that the mods' jobs need beyond help, protos and the mods' console commands.
namespace GameHost
{
    public sealed partial class Game
    {
        private partial bool runMore(string command, string[] args, string rest)
        {
            return false;
        }
    }
}
