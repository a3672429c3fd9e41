// Replacement for SVGLib's ErrH (error helper of the SVG document library), compiled into 044_PrintControl
// with the rest of stubs/SVGLib: it writes the error with the class and method it was made for to the trace.
using System.Diagnostics;

namespace SVGLib
{
    public class ErrH
    {
        private readonly string _className;
        private readonly string _methodName;

        public ErrH(string className, string methodName)
        {
            _className = className;
            _methodName = methodName;
        }

        /// <summary>Logs the message; returns false so that it can stand in an exception filter.</summary>
        public bool LogExceptionAndReturnFalse(string message)
        {
            Trace.WriteLine(_className + "." + _methodName + ": " + message);
            return false;
        }
    }
}
