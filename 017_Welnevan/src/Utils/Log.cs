/*
 * Makes one private TraceLog per request and writes every line to System.Diagnostics.Trace as
 * "[level] name: text". Static shortcuts go to a shared global logger with debug on.
 * StringifyException turns an exception chain into text, and LogExceptionAndReturnFalse lets
 * logging run inside an exception filter.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace Welnevan.Utils
{
    /// <summary>
    /// Hands out the ILog of a class; the messages go to System.Diagnostics.Trace, prefixed with
    /// the class name. Debug messages are written only for loggers made with debug enabled.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// The shared logger has debug enabled, so Log.Debug always writes.
        /// </summary>
        private static readonly ILog Global = new TraceLog("Welnevan", true);

        public static ILog ForClass<T>(bool debugEnabled = false)
        {
            // Each call creates a new instance named after the class's short name, without its
            // namespace.
            return new TraceLog(typeof(T).Name, debugEnabled);
        }

        public static void Error(string msg, params object[] args)
        {
            Global.Error(msg, args);
        }

        public static void Error(Exception ex)
        {
            Global.Error(ex);
        }

        public static void Error(Exception ex, string msg, params object[] args)
        {
            Global.Error(ex, msg, args);
        }

        public static void Info(string msg, params object[] args)
        {
            Global.Info(msg, args);
        }

        public static void Debug(string msg, params object[] args)
        {
            Global.Debug(msg, args);
        }

        public static void Flush()
        {
            System.Diagnostics.Trace.Flush();
        }

        /// <summary>
        /// The exception's type, message and stack trace, with those of its inner exceptions.
        /// </summary>
        public static string StringifyException(Exception ex)
        {
            var sb = new StringBuilder();
            // Walks from the outermost exception inward, putting a separator line before each
            // inner one.
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                    sb.AppendLine("--- inner exception ---");
                sb.AppendLine(e.GetType().FullName + ": " + e.Message);
                // StackTrace is null for an exception that was never thrown, and then only an
                // empty line is added.
                sb.AppendLine(e.StackTrace);
            }
            return sb.ToString();
        }

        /// <summary>
        /// For exception filters: logs the exception and lets it pass on.
        /// </summary>
        public static bool LogExceptionAndReturnFalse(this ILog log, Exception ex, string msg)
        {
            // Returning false makes a when filter not catch, so the exception keeps propagating
            // after it is logged.
            log.Error(ex, msg);
            return false;
        }

        private sealed class TraceLog : ILog
        {
            private readonly string _name;
            private readonly bool _debugEnabled;

            public TraceLog(string name, bool debugEnabled)
            {
                _name = name;
                _debugEnabled = debugEnabled;
            }

            public void Trace(TraceEventType eventType, string msg, params object[] args)
            {
                // The message is formatted only when there are arguments, so braces in a message
                // without arguments are written unchanged; with arguments, malformed braces throw
                // FormatException.
                string text = args == null || args.Length == 0 ? msg : string.Format(msg, args);
                // For an error in class Foo the line reads "[Error] Foo: text".
                System.Diagnostics.Trace.WriteLine(string.Format("[{0}] {1}: {2}", eventType, _name, text));
            }

            public void Debug(string msg, params object[] args)
            {
                if (_debugEnabled)
                    Trace(TraceEventType.Verbose, msg, args);
            }

            public void Warning(string msg, params object[] args) => Trace(TraceEventType.Warning, msg, args);

            public void Info(string msg, params object[] args) => Trace(TraceEventType.Information, msg, args);

            public void Error(string msg, params object[] args) => Trace(TraceEventType.Error, msg, args);

            /// <summary>
            /// The message and the exception become two separate trace lines, message first.
            /// </summary>
            public void Error(Exception ex, string msg, params object[] args)
            {
                Error(msg, args);
                Error(ex);
            }

            /// <summary>
            /// The text goes in as an argument to "{0}" so that braces inside it are not parsed as
            /// format items.
            /// </summary>
            public void Error(Exception ex) => Trace(TraceEventType.Error, "{0}", StringifyException(ex));

            public void Warning(Exception ex, string msg, params object[] args)
            {
                Warning(msg, args);
                Warning(ex);
            }

            /// <summary>
            /// The text goes in as an argument to "{0}" so that braces inside it are not parsed as
            /// format items.
            /// </summary>
            public void Warning(Exception ex) => Trace(TraceEventType.Warning, "{0}", StringifyException(ex));

            public void Flush() => System.Diagnostics.Trace.Flush();
        }
    }
}
