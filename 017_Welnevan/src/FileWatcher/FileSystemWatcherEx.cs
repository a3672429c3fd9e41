/*
 * Adds a timer to FileSystemWatcher that checks, every monitorPathInterval milliseconds, whether
 * the watched folder exists. It raises EventPathAvailability only when that answer changes.
 * StartWatching and StopWatching switch event raising and the timer together, and Dispose stops
 * both.
 */
using System;
using System.IO;
using System.Threading;

namespace Welnevan.FileWatcher
{
    /// <summary>
    /// A FileSystemWatcher that also checks, every interval, whether its folder is there, and
    /// reports when that changes.
    /// </summary>
    public class FileSystemWatcherEx : FileSystemWatcher
    {
        private readonly int _monitorInterval;
        private Timer _timer;
        /// <summary>
        /// Starts as true, so the first check reports only if the folder is missing.
        /// </summary>
        private bool _pathAvailable = true;

        public event PathAvailabilityHandler EventPathAvailability;

        public FileSystemWatcherEx(string path, int monitorPathInterval)
            : base(path)
        {
            _monitorInterval = monitorPathInterval;
        }

        public void StartWatching()
        {
            EnableRaisingEvents = true;
            // An interval of zero or less leaves out the timer, and a second start does not add
            // another. Timer callbacks run on a thread-pool thread, so the event is raised there.
            if (_monitorInterval > 0 && _timer == null)
                _timer = new Timer(_ => CheckPath(), null, _monitorInterval, _monitorInterval);
        }

        public void StopWatching()
        {
            EnableRaisingEvents = false;
            _timer?.Dispose();
            _timer = null;
        }

        private void CheckPath()
        {
            bool available = Directory.Exists(Path);
            if (available == _pathAvailable)
                return;
            _pathAvailable = available;
            EventPathAvailability?.Invoke(this, new PathAvailablitiyEventArgs(available));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                StopWatching();
            base.Dispose(disposing);
        }
    }
}
