using System.Diagnostics;
using System.Threading.Tasks;
using Welnevan.Utils;

namespace Welnevan.DebugUtils
{
    /// <summary>
    /// Writes diagnostic lines to the debug output.
    /// </summary>
    public class DebugWriter : IDiagnosticOutputWriter
    {
        public void WriteLine(string message)
        {
            Debug.WriteLine(message);
        }

        public void Flush()
        {
            Debug.Flush();
        }

        /// <summary>
        /// The debug output keeps no lines, so there is nothing to clear.
        /// </summary>
        public void Clear()
        {
        }

        public Task FlushAsync()
        {
            Flush();
            return Task.FromResult(true);
        }
    }
}
