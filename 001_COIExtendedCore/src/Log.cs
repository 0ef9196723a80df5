/*
 * Wraps the game's Mafi.Log logger so each message from this mod carries a fixed tag, and the
 * debug-flavoured calls add a second debug tag. The message methods build the tagged string and
 * forward it with a chosen log type. The remaining members pass straight through to Mafi.Log, so
 * filters, event subscriptions and the sim step provider are the game's own logging state rather
 * than anything held by this class.
 */
using System;
using System.Collections.Generic;
using Mafi;
using Mafi.Logging;

namespace COIExtended.Core
{
    public static class Log
    {
        private const string PREFIX = "[COIExtended] ";

        public static void Debug(string message)
        {
            Mafi.Log.Custom(LogType.Debug, "[COIExtended] [DEBUG] " + message);
        }

        /// <summary>
        /// The generic overloads box each argument and fill the {0}, {1} and {2} placeholders with
        /// string.Format before tagging. For example, Debug("x={0}", 5) logs "[COIExtended] [DEBUG]
        /// x=5". A placeholder index beyond the supplied arguments makes string.Format throw a
        /// FormatException.
        /// </summary>
        public static void Debug<TArg1>(string message, TArg1 arg1)
        {
            Mafi.Log.Custom(LogType.Debug, "[COIExtended] [DEBUG] " + string.Format(message, (object)arg1));
        }

        public static void Debug<TArg1, TArg2>(string message, TArg1 arg1, TArg2 arg2)
        {
            Mafi.Log.Custom(LogType.Debug, "[COIExtended] [DEBUG] " + string.Format(message, (object)arg1, (object)arg2));
        }

        public static void Debug<TArg1, TArg2, TArg3>(string message, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            Mafi.Log.Custom(LogType.Debug, "[COIExtended] [DEBUG] " + string.Format(message, (object)arg1, (object)arg2, (object)arg3));
        }

        public static void GameProgress(string message, KeyValuePair<string, long>[] additionalIntegers = null, KeyValuePair<string, string>[] additionalStrings = null)
        {
            // The message is sent only when GameProgress is among the accepted types; the bitwise
            // AND is non-zero exactly when that flag is set.
            if ((Mafi.Log.AcceptedLogTypes & LogType.GameProgress) > LogType.None)
            {
                Mafi.Log.Custom(LogType.GameProgress, "[COIExtended] " + message);
            }
        }

        public static void Info(string message)
        {
            Mafi.Log.Custom(LogType.Debug, "[COIExtended] " + message);
        }

        public static void Warning(string message)
        {
            Mafi.Log.Custom(LogType.Warning, "[COIExtended] " + message);
        }

        public static void WarningOnce(string message)
        {
            // Once-only handling is left to Mafi.Log.WarningOnce, which receives the already
            // tagged text.
            Mafi.Log.WarningOnce("[COIExtended] " + message);
        }

        public static void Warning_DebugOnly(string message)
        {
            // Sent at Warning level with the debug tag added; nothing here checks a build or
            // setting, so it is logged wherever warnings are accepted.
            Mafi.Log.Custom(LogType.Warning, "[COIExtended] [DEBUG] " + message);
        }

        public static void Error(string message)
        {
            Mafi.Log.Custom(LogType.Error, "[COIExtended] " + message);
        }

        public static void ErrorOnce(string message)
        {
            Mafi.Log.ErrorOnce("[COIExtended] " + message);
        }

        public static void Error_DebugOnly(string message)
        {
            Mafi.Log.Custom(LogType.Error, "[COIExtended] [DEBUG] " + message);
        }

        public static void Exception(Exception ex, string message = null)
        {
            // With a null or empty message the bare tag is passed, trimmed to "[COIExtended]" so
            // no trailing space is left; otherwise the message follows the tag.
            string prefixedMessage = (string.IsNullOrEmpty(message) ? "[COIExtended] ".TrimEnd() : ("[COIExtended] " + message));
            Mafi.Log.Exception(ex, prefixedMessage);
        }

        public static void Custom(LogType type, string message, string customStackTrace = null)
        {
            Mafi.Log.Custom(type, "[COIExtended] " + message, customStackTrace);
        }

        public static bool IsLogged(LogType type)
        {
            return Mafi.Log.IsLogged(type);
        }

        public static int? TryGetSimStep()
        {
            return Mafi.Log.TryGetSimStep();
        }

        public static string CleanStackTrace(string stackTrace)
        {
            return Mafi.Log.CleanStackTrace(stackTrace);
        }

        public static LogType AcceptedLogTypes
        {
            // Reading or writing this changes the game's global filter, which also governs the
            // GameProgress check above.
            get => Mafi.Log.AcceptedLogTypes;
            set => Mafi.Log.AcceptedLogTypes = value;
        }

        public static IEnumerable<string> DebugInfos => Mafi.Log.DebugInfos;

        public static event Action<LogEntry> LogReceived
        {
            // Handlers are attached to the game's own event, so they receive entries raised
            // through Mafi.Log in general, not only this mod's.
            add { Mafi.Log.LogReceived += value; }
            remove { Mafi.Log.LogReceived -= value; }
        }

        public static event Action<LogEntry> LogReceivedThreadStatic
        {
            add { Mafi.Log.LogReceivedThreadStatic += value; }
            remove { Mafi.Log.LogReceivedThreadStatic -= value; }
        }

        public static void RegisterSimStepProvider(ISimStepProvider simStepProvider)
        {
            Mafi.Log.RegisterSimStepProvider(simStepProvider);
        }

        public static void ClearAllCallbacks()
        {
            // Acts on the game-wide logger state, not on anything held by this class.
            Mafi.Log.ClearAllCallbacks();
        }

        public static void ClearPriorWarningsAndErrors()
        {
            Mafi.Log.ClearPriorWarningsAndErrors();
        }
    }

}
