// Stand-in for the game's basic types (not the game's code): options, logging and dependency attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Mafi.Logging;

namespace Mafi
{
    /// <summary>The game's log; the host points Output at its console.</summary>
    public static class Log
    {
        public static TextWriter Output = Console.Out;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(string message) => Output.WriteLine(message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Debug(string message) => Output.WriteLine("Debug: " + message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Warning(string message) => Output.WriteLine("Warning: " + message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string message) => Output.WriteLine("Error: " + message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Exception(Exception e, string message) => Output.WriteLine($"Exception: {message}: {e.Message}");

        /// <summary>The types written; all of them unless a caller narrows it.</summary>
        public static LogType AcceptedLogTypes = LogType.All;
        public static event Action<LogEntry> LogReceived;
        public static event Action<LogEntry> LogReceivedThreadStatic;
        public static IEnumerable<string> DebugInfos => s_debugInfos;
        private static readonly List<string> s_debugInfos = new List<string>();
        private static readonly HashSet<string> s_once = new HashSet<string>();
        private static ISimStepProvider s_simStepProvider;

        public static bool IsLogged(LogType type) => (AcceptedLogTypes & type) != LogType.None;

        public static void Custom(LogType type, string message, string customStackTrace = null)
        {
            if (!IsLogged(type))
                return;
            Output.WriteLine(type == LogType.Warning ? "Warning: " + message : type == LogType.Error ? "Error: " + message : message);
            var entry = new LogEntry(type, message);
            LogReceived?.Invoke(entry);
            LogReceivedThreadStatic?.Invoke(entry);
        }

        public static void WarningOnce(string message)
        {
            if (s_once.Add(message))
                Warning(message);
        }

        public static void ErrorOnce(string message)
        {
            if (s_once.Add(message))
                Error(message);
        }

        public static int? TryGetSimStep() => s_simStepProvider?.CurrentSimStep;
        public static string CleanStackTrace(string stackTrace) => stackTrace;
        public static void RegisterSimStepProvider(ISimStepProvider provider) { s_simStepProvider = provider; }
        public static void ClearAllCallbacks() { LogReceived = null; LogReceivedThreadStatic = null; }
        public static void ClearPriorWarningsAndErrors() { s_once.Clear(); }
    }
}
