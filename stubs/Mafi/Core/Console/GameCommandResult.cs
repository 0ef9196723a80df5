// Stand-in for the game's console (not the game's code): what a console command reports.
namespace Mafi.Core.Console
{
    public class GameCommandResult
    {
        public readonly bool IsSuccess;
        public readonly string Message;

        private GameCommandResult(bool isSuccess, string message)
        {
            IsSuccess = isSuccess;
            Message = message;
        }

        public static GameCommandResult Success(string message) => new GameCommandResult(true, message);
        public static GameCommandResult Error(string message) => new GameCommandResult(false, message);

        public override string ToString() => IsSuccess ? Message : "Error: " + Message;
    }
}
