using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Welnevan.FileWatcher
{
    /// <summary>
    /// The settable property lets a handler overwrite the availability after construction.
    /// </summary>
    public class PathAvailablitiyEventArgs : EventArgs
    {
        public bool PathIsAvailable { get; set; }
        public PathAvailablitiyEventArgs(bool available)
        {
            PathIsAvailable = available;
        }
    }
    /// <summary>
    /// <see cref="FileSystemWatcherEx.OnChange"/> Eventargs class.
    /// </summary>
    public class WatcherExEventArgs
    {
        /// <summary>
        /// <see cref="FileSystemWatcherEx"/> object that fired off the event.<type cref="FileSystemWatcherEx"/>
        /// </summary>
        public FileSystemWatcherEx Watcher { get; set; }
        /// <summary>
        /// The changed/created/deleted file or working folder
        /// </summary>
        public object Arguments { get; set; }
        /// <summary>
        /// Type of argument.
        /// </summary>
        public ArgumentType ArgType { get; set; }
        /// <summary>
        /// If <see cref="ArgType">ArgType</see> is <see cref="ArgumentType.FolderOrFile">FolderOrFile</see>  this is the Notice
        /// filter from event.
        /// </summary>
        public NotifyFilters Filter { get; set; }
        /// <summary>
        /// Creates a new <see cref="WatcherExEventArgs"/> instance and populates its properties
        /// </summary>
        /// <param name="watcher"><see cref="FileSystemWatcherEx"/> object that fired off the event.<type cref="FileSystemWatcherEx"/></param>
        /// <param name="arguments">The changed/created/deleted file or working folder</param>
        /// <param name="argType">Argument Type</param>
        /// <param name="filter">Notice
        /// filter from event returned from <see cref="ArgumentType.FolderOrFile">FolderOrFile</see>argtype is </param>
        public WatcherExEventArgs(FileSystemWatcherEx watcher, object arguments, ArgumentType argType, NotifyFilters filter)
        {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            Filter = filter;
        }
        /// <summary>
        /// For events that carry no notify filter.
        /// </summary>
        public WatcherExEventArgs(FileSystemWatcherEx watcher, object arguments, ArgumentType argType)
        {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            // Attributes is only a default here, so a real Attributes change looks the same as a
            // missing filter unless ArgType is checked.
            Filter = NotifyFilters.Attributes;
        }
    }

    /// <summary>
    /// This class is necessary for Designer editing <see cref="FileSystemWatcherEx"/> at design time
    /// </summary>
    public class WatchersExList : System.Collections.Generic.List<FileSystemWatcherEx>
    {
    }
}
