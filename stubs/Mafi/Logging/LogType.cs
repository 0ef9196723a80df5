// Stand-in for the game's log types (not the game's code).
using System;

namespace Mafi.Logging
{
    [Flags]
    public enum LogType
    {
        None = 0,
        Debug = 1,
        Info = 2,
        GameProgress = 4,
        Warning = 8,
        Error = 16,
        Exception = 32,
        All = Debug | Info | GameProgress | Warning | Error | Exception,
    }
}
