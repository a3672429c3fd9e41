using System.IO;

namespace Welnevan.FileWatcher
{
    /// <summary>
    /// What a WatcherEx watches and how.
    /// </summary>
    public class WatcherInfo
    {
        public string WatchPath { get; set; }

        public bool IncludeSubFolders { get; set; }

        /// <summary>
        /// The file name filter; null or empty watches every file.
        /// </summary>
        public string FileFilter { get; set; }

        /// <summary>
        /// The kinds of change reported, each through its own event.
        /// </summary>
        public NotifyFilters ChangesFilters { get; set; }

        /// <summary>
        /// Which of created, deleted, changed and renamed are reported.
        /// </summary>
        public WatcherChangeTypes WatchesFilters { get; set; }

        public bool WatchForDisposed { get; set; }

        public bool WatchForError { get; set; }

        public int BufferKBytes { get; set; } = 8;

        /// <summary>
        /// Milliseconds between checks that the watched folder still exists; 0 checks never.
        /// </summary>
        public int MonitorPathInterval { get; set; }
    }
}
