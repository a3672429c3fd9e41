/*
 * Line-based diagnostic output with Clear and both a blocking and an async flush.
 */
using System.Threading.Tasks;

namespace Welnevan.Utils
{
    public interface IDiagnosticOutputWriter
    {
        void WriteLine(string message);

        void Flush();

        void Clear();

        Task FlushAsync();
    }
}
