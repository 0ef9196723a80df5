// Stand-in for the game's command processor interface (not the game's code).
namespace Mafi.Core.Input
{
    public interface ICommandProcessor<in TCmd> where TCmd : InputCommand
    {
        void Invoke(TCmd cmd);
    }
}
