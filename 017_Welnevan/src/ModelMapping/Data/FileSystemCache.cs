/*
 * Caches, for one file-collection repository, the map from entity id to file path and the newest
 * write time seen. The time is computed lazily from the root directory and its files. Callers can
 * only move it later, and Reset clears both values.
 */
namespace Welnevan.ModelMapping.Data
{
    using Welnevan.ProductModeling.Data;
    using System;
    using System.Collections.Concurrent;
    using System.IO;

    internal class FileSystemCache {

        private DateTime? _lastWriteTime;

        /// <summary>
        /// The first read scans the directory. After that the stored value is returned until Reset
        /// sets it back to null.
        /// </summary>
        public DateTime? LastWriteTime {
            get {
                if (!_lastWriteTime.HasValue)
                    _lastWriteTime = InitLastWriteTime();
                return _lastWriteTime;

            } internal
            set {
                // The time only moves forward. For example, a stored 10:00 followed by a set of
                // 09:00 keeps 10:00, while a set of 11:00 replaces it. A null value is ignored
                // once a time exists.
                if (!_lastWriteTime.HasValue)
                    _lastWriteTime = value;
                else if (value.HasValue)
                    _lastWriteTime = value.Value.CompareTo(_lastWriteTime.Value) > 0 ?
                        value :
                        _lastWriteTime;
            }
        }

        private readonly IFileCollectionRepository _repository;

        protected readonly object _syncLock = new object();

        public readonly ConcurrentDictionary<EntityId, string>
            Entity2PathCache
                = new ConcurrentDictionary<EntityId, string>();

        public FileSystemCache(IFileCollectionRepository repository)
            => _repository = repository;

        public void Reset()
        {
            lock (_syncLock)
            {
                Entity2PathCache.Clear();
                _lastWriteTime = null;
            }
        }

        /// <summary>
        /// The result starts from the directory's own timestamp and takes the maximum over every
        /// enumerated file.
        /// </summary>
        private DateTime InitLastWriteTime()
        {
            var lastWriteTime = Directory.GetLastWriteTime(_repository.RootDirectory);

            foreach (var file in _repository.EnumerateFiles())
            {
                var lastWriteTimeTemp = File.GetLastWriteTime(file);
                if (lastWriteTimeTemp.CompareTo(lastWriteTime) > 0)
                    lastWriteTime = lastWriteTimeTemp;
            }
            return lastWriteTime;
        }
    }
}
