/*
 * Builds a set of FileSystemWatcherEx objects over one folder from a WatcherInfo and forwards
 * their events as WatcherExEventHandler events. When Changed is watched, each NotifyFilters flag
 * set in ChangesFilters gets a watcher of its own, so a change is reported by that flag's event.
 * One main watcher on file and folder names reports created, deleted and renamed items and,
 * through its timer, the folder's availability. Start, Stop and Dispose act on every watcher in
 * the list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Welnevan.FileWatcher
{
    /// <summary>
    /// Watches a folder with one FileSystemWatcherEx per kind of change in the info's
    /// ChangesFilters, so that each kind is reported by its own event; a further watcher reports
    /// created, deleted and renamed files and whether the folder is there.
    /// </summary>
    public class WatcherEx : IDisposable
    {
        private readonly WatcherInfo _info;
        private readonly List<FileSystemWatcherEx> _watchers = new List<FileSystemWatcherEx>();
        private bool _disposed;

        public event WatcherExEventHandler EventChangedAttribute;
        public event WatcherExEventHandler EventChangedCreationTime;
        public event WatcherExEventHandler EventChangedDirectoryName;
        public event WatcherExEventHandler EventChangedFileName;
        public event WatcherExEventHandler EventChangedLastAccess;
        public event WatcherExEventHandler EventChangedLastWrite;
        public event WatcherExEventHandler EventChangedSecurity;
        public event WatcherExEventHandler EventChangedSize;
        public event WatcherExEventHandler EventCreated;
        public event WatcherExEventHandler EventDeleted;
        public event WatcherExEventHandler EventRenamed;
        public event WatcherExEventHandler EventPathAvailability;

        public WatcherEx(WatcherInfo info)
        {
            _info = info ?? throw new ArgumentNullException(nameof(info));
            Initialize();
        }

        private void Initialize()
        {
            if ((_info.WatchesFilters & WatcherChangeTypes.Changed) != 0)
            {
                // Enum.GetValues lists each named flag once, so ChangesFilters LastWrite | Size
                // yields two watchers, one per flag. Their path interval is zero, so only the main
                // watcher checks the folder.
                foreach (NotifyFilters filter in Enum.GetValues(typeof(NotifyFilters)))
                {
                    if ((_info.ChangesFilters & filter) == 0)
                        continue;
                    var watcher = CreateWatcher(filter, 0);
                    NotifyFilters f = filter;
                    // FilterEvent is called when the change fires rather than when subscribing, so
                    // handlers added to the events after construction are still reached.
                    watcher.Changed += (s, e) => Raise(FilterEvent(f), watcher, e, ArgumentType.FileSystem, f);
                }
            }

            // The main watcher is created whatever WatchesFilters holds, and its path availability
            // event is always forwarded.
            var main = CreateWatcher(NotifyFilters.FileName | NotifyFilters.DirectoryName, _info.MonitorPathInterval);
            if ((_info.WatchesFilters & WatcherChangeTypes.Created) != 0)
                main.Created += (s, e) => Raise(EventCreated, main, e, ArgumentType.FileSystem);
            if ((_info.WatchesFilters & WatcherChangeTypes.Deleted) != 0)
                main.Deleted += (s, e) => Raise(EventDeleted, main, e, ArgumentType.FileSystem);
            if ((_info.WatchesFilters & WatcherChangeTypes.Renamed) != 0)
                main.Renamed += (s, e) => Raise(EventRenamed, main, e, ArgumentType.Renamed);
            main.EventPathAvailability += (s, e) => Raise(EventPathAvailability, main, e, ArgumentType.PathAvailability);
        }

        private FileSystemWatcherEx CreateWatcher(NotifyFilters filter, int monitorPathInterval)
        {
            // Every watcher shares the path, subfolder setting, file filter and buffer size. The
            // buffer is at least 4 KB, so BufferKBytes 2 gives 4096 bytes and 16 gives 16384. An
            // empty FileFilter keeps the watcher's default filter.
            var watcher = new FileSystemWatcherEx(_info.WatchPath, monitorPathInterval)
            {
                IncludeSubdirectories = _info.IncludeSubFolders,
                NotifyFilter = filter,
                InternalBufferSize = System.Math.Max(4, _info.BufferKBytes) * 1024,
            };
            if (!string.IsNullOrEmpty(_info.FileFilter))
                watcher.Filter = _info.FileFilter;
            // Adding the watcher to this list is what lets Start, Stop and Dispose reach it.
            _watchers.Add(watcher);
            return watcher;
        }

        private WatcherExEventHandler FilterEvent(NotifyFilters filter)
        {
            switch (filter)
            {
                case NotifyFilters.Attributes: return EventChangedAttribute;
                case NotifyFilters.CreationTime: return EventChangedCreationTime;
                case NotifyFilters.DirectoryName: return EventChangedDirectoryName;
                case NotifyFilters.FileName: return EventChangedFileName;
                case NotifyFilters.LastAccess: return EventChangedLastAccess;
                case NotifyFilters.LastWrite: return EventChangedLastWrite;
                case NotifyFilters.Security: return EventChangedSecurity;
                // Size is the only named NotifyFilters value not handled above, so it is the one
                // that reaches the default branch.
                default: return EventChangedSize;
            }
        }

        private void Raise(WatcherExEventHandler handler, FileSystemWatcherEx watcher, object arguments, ArgumentType type, NotifyFilters filter)
        {
            // No event object is built when nothing is subscribed.
            handler?.Invoke(this, new WatcherExEventArgs(watcher, arguments, type, filter));
        }

        private void Raise(WatcherExEventHandler handler, FileSystemWatcherEx watcher, object arguments, ArgumentType type)
        {
            handler?.Invoke(this, new WatcherExEventArgs(watcher, arguments, type));
        }

        public void Start()
        {
            foreach (var watcher in _watchers)
                watcher.StartWatching();
        }

        public void Stop()
        {
            foreach (var watcher in _watchers)
                watcher.StopWatching();
        }

        public void Dispose()
        {
            // A second Dispose does nothing. Each watcher's Dispose stops its timer, and the
            // cleared list makes later Start and Stop calls do nothing.
            if (_disposed)
                return;
            _disposed = true;
            foreach (var watcher in _watchers)
                watcher.Dispose();
            _watchers.Clear();
        }
    }
}
