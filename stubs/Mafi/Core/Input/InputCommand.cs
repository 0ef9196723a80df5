// Stand-in for the game's player command (not the game's code): a processor sets its result.
namespace Mafi.Core.Input
{
    public abstract class InputCommand
    {
        public bool IsProcessed { get; private set; }
        public string ErrorMessage { get; private set; }

        public void SetResultSuccess()
        {
            IsProcessed = true;
            ErrorMessage = null;
        }

        public void SetResultError(string message)
        {
            IsProcessed = true;
            ErrorMessage = message;
        }
    }
}
