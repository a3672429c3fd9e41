using System;
using System.Diagnostics;

namespace Welnevan.Utils
{
    /// <summary>
    /// Times a using block and logs the operation and the milliseconds it took.
    /// </summary>
    public sealed class Measure : IDisposable
    {
        private static readonly ILog Log = Utils.Log.ForClass<Measure>();
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();
        private readonly string _operationName;

        public Measure(string operationName)
        {
            _operationName = operationName;
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            Log.Info("{0} completed in {1} ms", _operationName, _stopwatch.ElapsedMilliseconds);
        }
    }
}
