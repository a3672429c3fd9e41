/*
 * A logging interface with a trace method that takes a System.Diagnostics TraceEventType, and
 * plain level methods that take a message and params arguments. Errors and warnings also have
 * exception overloads, and Flush is provided.
 */
using System.Diagnostics;

namespace Welnevan.Utils
{
    public interface ILog
    {
        void Trace(TraceEventType eventType, string msg, params object[] args);

        void Debug(string msg, params object[] args);
        void Warning(string msg, params object[] args);
        void Info(string msg, params object[] args);

        void Error(string msg, params object[] args);
        void Error(System.Exception ex, string msg, params object[] args);
        void Error(System.Exception ex);

        void Warning(System.Exception ex, string msg, params object[] args);
        void Warning(System.Exception ex);

        void Flush();
    }
}
