// Stand-in for the game's log entry (not the game's code).
namespace Mafi.Logging
{
    public readonly struct LogEntry
    {
        public readonly LogType Type;
        public readonly string Message;

        public LogEntry(LogType type, string message)
        {
            Type = type;
            Message = message;
        }
    }
}
