/*
 * Stores entities as one file per entity inside a root directory, and derives each entity id from
 * the file name. Reads go through TryGetSingle, which resolves an id to a path, opens a stream and
 * parses it with the abstract TryReadEntity. It can keep a parsed instance in an entity cache,
 * handing out the instance itself when the repository is read-only and a duplicate otherwise. Save
 * and Remove write or delete the file, update the id-to-path map and the entity cache, and raise a
 * change message. Init or Reload must run first, because they set RootDirectory, which every path
 * lookup uses.
 */
namespace Welnevan.ModelMapping.Data {

    using Welnevan.DependencyInjection;
    using Welnevan.ProductModeling;
    using Welnevan.ProductModeling.Data;
    using Welnevan.ProductModeling.Data.EntityStubs;
    using Welnevan.Utils;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public abstract class FileCollectionRepositoryBase<TEntity>
        : RepositoryBase<TEntity>, IFileCollectionRepository, IFileSystemRepository, ICachingRepository
        where TEntity : class, ICanBeEntity {

        /// <summary>
        /// When false, TryGetSingle reads every entity from disk. ResetCache and
        /// TryRemoveFromEntityCache then leave the entity cache untouched.
        /// </summary>
        public virtual bool EnableEntityCaching { get; set; } = true;
        /// <summary>
        /// Holds one parsed instance per id. It is filled by TryReadEntity and by Save, which
        /// stores a duplicate so that later changes by the caller do not reach the cache.
        /// </summary>
        private readonly ConcurrentDictionary<EntityId, TEntity> _entityCache
            = new ConcurrentDictionary<EntityId, TEntity>();

        /// <summary>
        /// Shares the id-to-path map and the newest write time with this repository. It is
        /// constructed with this instance so that it can enumerate the same files.
        /// </summary>
        private readonly FileSystemCache _fileSystemCache;

        /// <summary>
        /// This is set only by PrepareForReload, and both callers of PrepareForReload pass false.
        /// As a result, EnumerateFiles searches only the top directory.
        /// </summary>
        protected bool IsRecursive { get; private set; }

        public override DateTime? LastWriteTime => _fileSystemCache.LastWriteTime;

        public virtual string[] SupportedFileExtensions => null;

        protected readonly IDiagnosticOutputWriter _debugOutput;
        public IServiceLocator Services => Library.Services;

        protected IStreamResolver StreamResolver { get; }

        protected FileCollectionRepositoryBase(
            ILibrary library,
            IStreamResolver streamResolver,
            IDiagnosticOutputWriter debugOutput)
            : base(library) {
            StreamResolver = streamResolver;
            _debugOutput = debugOutput;
            _fileSystemCache = new FileSystemCache(this);
        }

        public string RootDirectory { get; private set; }

        /// <summary>
        /// Every id-based listing (GetAll, GetAllIds, GetAllEntityStubs) and the slow path lookup
        /// build on this enumeration.
        /// </summary>
        public IEnumerable<string> EnumerateFiles()
            => IOUtils.EnumerateFilesWithSpecificExtension(
                RootDirectory,
                IsRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly,
                SupportedFileExtensions);

        public bool IsReadonly { get; set; }
        protected readonly object _syncLock = new object();

        /// <summary>
        /// By default the id is the file name including its extension. For example,
        /// "Doors/Main.xml" gives the id "Main.xml".
        /// </summary>
        protected virtual string Path2IdValue(string path) => Path.GetFileName(path);

        protected virtual string IdValue2Filename(EntityId id) => id.Value;

        /// <summary>
        /// Each conversion also records the id-to-path pair. TryAdd keeps the first path seen for
        /// an id, so a later file with the same name does not overwrite it.
        /// </summary>
        protected EntityId Path2Id(string path) {
            var id = new EntityId(Path2IdValue(path));
            _fileSystemCache.Entity2PathCache.TryAdd(id, path);
            return id;
        }

        /// <summary>
        /// The result is cached, so the directory is scanned at most once per id until Reset or an
        /// explicit removal clears the entry.
        /// </summary>
        protected string Id2Path(EntityId id)
            => _fileSystemCache.Entity2PathCache
                .GetOrAdd(id, Id2PathSlow);

        /// <summary>
        /// The method first looks for an existing file whose derived id matches. If none exists, it
        /// builds the path a new file would get. For example, with RootDirectory "C:\R" and id
        /// "X.xml", it returns "C:\R\X.xml".
        /// </summary>
        private string Id2PathSlow(EntityId id)
            => EnumerateFiles()
                .FirstOrDefault(f => Path2IdValue(f) == id.Value)
                ?? Path.Combine(RootDirectory, IdValue2Filename(id));

        /// <summary>
        /// Disposing happens before Clear, because once the entities leave the dictionary they can
        /// no longer be reached to dispose them. The path map and write time are reset even when
        /// entity caching is off.
        /// </summary>
        public void ResetCache() {
            if (EnableEntityCaching)
                lock (_syncLock) {
                    DisposeDisposableEntities();
                    _entityCache.Clear();
                }
            _fileSystemCache.Reset();
        }

        private void DisposeDisposableEntities() {
            foreach (var entity in _entityCache.Values.OfType<IDisposable>())
                entity.Dispose();
        }

        /// <summary>
        /// The method reads every file once while holding the lock. TryGetSingle discards its own
        /// result here; the point is that TryReadEntity fills the entity cache as a side effect.
        /// </summary>
        private void ReadAll() {
            lock (_syncLock) {
                foreach (var file in EnumerateFiles()) {
                    TryGetSingle(Path2Id(file));
                }
            }
        }

        protected override void DisposeManaged()
            => DisposeDisposableEntities();

        /// <summary>
        /// The order matters: paths must be set and the cache emptied before InitImpl runs, and
        /// preloading reads through the subclass that InitImpl has prepared.
        /// </summary>
        public void Init(string rootDirectory, bool preloadAllContent) {
            PrepareForReload(rootDirectory, recursiveSearch: false);
            InitImpl();
            if (preloadAllContent)
                ReadAll();
        }

        /// <summary>
        /// Reload keeps the current RootDirectory, clears everything and always preloads, unlike
        /// Init, where preloading is optional. InitImpl is not called again.
        /// </summary>
        public void Reload() {
            PrepareForReload(RootDirectory, recursiveSearch: false);
            ReadAll();
        }

        protected virtual void InitImpl() { }

        /// <summary>
        /// If the root directory does not exist, it is created. This lets a fresh repository save
        /// into a directory that is not yet there.
        /// </summary>
        private void PrepareForReload(string rootDirectory, bool recursiveSearch) {
            ResetCache();
            RootDirectory = rootDirectory;
            IsRecursive = recursiveSearch;
            lock (_syncLock) {
                if (!Directory.Exists(RootDirectory))
                    Directory.CreateDirectory(RootDirectory);
            }
        }

        /// <summary>
        /// The existence check uses the mangled path, while OpenRead receives the unmangled path,
        /// which leaves the mangling to the resolver. A missing file is logged and yields null
        /// instead of throwing.
        /// </summary>
        private TEntity TryReadEntity(EntityId id) {
            var path = Id2Path(id);
            var filePathDFS = StreamResolver.ManglingStrategy.Mangle(path);
            if (!File.Exists(filePathDFS)) {
                _debugOutput.WriteLine($"Error while reading entity (ID: {id}). The specified path does not exist: {filePathDFS}");
                return null;
            }

            using (var fileStream = StreamResolver.OpenRead(path)) {
                var entity = TryReadEntity(fileStream, path);
                if (entity != null) {
                    if (EnableEntityCaching)
                        _entityCache[id] = entity;
                    // The id is assigned after caching. The cache holds this same instance, so the
                    // cached entity also carries the id taken from the file name, overriding
                    // whatever id the file content set.
                    entity.Id = id;
                } else
                    _debugOutput.WriteLine($"Error while reading entity (ID: {id}).");

                return entity;
            }
        }

        /// <summary>
        /// A null or null-id key throws ArgumentException. A key with no file returns null:
        /// TryReadEntity returns null for it, and DuplicateImpl passes null through.
        /// </summary>
        public override TEntity TryGetSingle(
            EntityId key,
            IProductContext customContext = null) {
            if (key == null || key.IsNullId)
                throw new ArgumentException(nameof(key));

            // The custom context is stored in shared state before reading. Subclasses read it
            // through HackyCustomCtx inside TryReadEntity(Stream, string).
            _stateICouldNotRefactor._customContextForXMLDeserialization = customContext;

            // IsFrozen = User of this instance of the repository soll not be able to modify it.
            // This is to reduce memory consumption in case of pre-loaded XML-File-Repositories.
            // Without this flag, we would have one instance of each entity in the memory, which is never intended for direct modification and one working copy per user.
            if (EnableEntityCaching) {
                // On a cache miss the file is read and cached. A read-only repository returns the
                // cached instance itself, while a writable one returns a fresh duplicate, so
                // callers cannot change the cached copy.
                var frozen = _entityCache.TryGetValue(key, out TEntity cached) ? cached : TryReadEntity(key);
                return IsReadonly ? frozen : DuplicateImpl(frozen);
            } lock (_syncLock)
                return TryReadEntity(key);
        }

        protected abstract TEntity TryReadEntity(Stream stream, string pathFYI);
        protected abstract void WriteEntity(TEntity entity, Stream stream);

        /// <summary>
        /// Select is lazy: entities are read when the caller iterates, after this lock has been
        /// released. Missing or unreadable files show up as null elements.
        /// </summary>
        public override IEnumerable<TEntity> GetAll() {
            lock (_syncLock) {
                return EnumerateFiles()
                    .Select(file => TryGetSingle(Path2Id(file)));
            }
        }

        /// <summary>
        /// The stubs carry only ids and a repository reference. No file content is read.
        /// </summary>
        public override IEnumerable<EntityStub> GetAllEntityStubs()
            => EnumerateFiles().Select(file =>
                new EntityStub(Path2Id(file)) {
                    Repository = ToAnyRepository()
                });

        public override IEnumerable<EntityId> GetAllIds()
            => EnumerateFiles().Select(Path2Id);

        /// <summary>
        /// The method enumerates the directory on every call instead of consulting either cache.
        /// </summary>
        public override bool ContainsEntityWithId(EntityId key)
            => GetAllIds().Contains(key);

        /// <summary>
        /// Rename example: with originalId "Old" and entity.Id "New", the "Old" file is found and
        /// deleted, an Updated message is built, and the entity is then written under the path for
        /// "New". Without originalId, oldId and newId are the same id.
        /// </summary>
        public override RepositoryChangeInfo Save(TEntity entity, EntityId originalId = null) {
            if (IsReadonly)
                throw new InvalidOperationException("Save() is invalid for frozen repositories!");
            if (entity.Id == null)
                throw new MissingIdException(entity);
            if (null != originalId)
                HandleMissingEntity(Id2Path(originalId), originalId);

            var oldId = originalId ?? entity.Id;
            var newId = entity.Id;
            // The invalid-character check runs on the mangled id. For example, an id "a/b"
            // contains '/', which is an invalid file-name character, so the save is rejected
            // before any file is touched.
            var oldPath = StreamResolver.ManglingStrategy.Mangle(oldId.Value);
            if (oldPath.Intersect(Path.GetInvalidFileNameChars()).Any())
                throw new ArgumentException("The specified entity has an ID that could not be converted to a filename, because it contains invalid characters: " + oldPath, nameof(entity));

            lock (_syncLock) {
                var oldFilePath = Id2Path(oldId);
                RepositoryChangedMessage repositoryChanged;
                // Both caches are purged before the delete. Otherwise Id2Path(newId) could return
                // the stale old path when newId equals oldId, and the cache would keep the
                // pre-save entity.
                if (StreamResolver.Exists(oldFilePath)) {
                    repositoryChanged = RepositoryChangedMessage.Updated<TEntity>(newId, originalId);
                    TryRemoveFromEntityCache(oldId);
                    TryRemoveFromFileSystemPathCache(oldId);
                    File.Delete(StreamResolver.ManglingStrategy.Mangle(oldFilePath));
                } else
                    repositoryChanged = RepositoryChangedMessage.Created<TEntity>(newId);

                // The pending change message is published for subclasses through HackyMessage
                // before WriteEntity runs.
                _stateICouldNotRefactor._msg = repositoryChanged;

                var newPath = Id2Path(newId);

                using (var fileStream = StreamResolver.OpenWrite(newPath))
                    WriteEntity(entity, fileStream);

                // The time is read back from the file just written. The FileSystemCache setter
                // keeps whichever time is later.
                _fileSystemCache.LastWriteTime = File.GetLastWriteTime(
                    StreamResolver.ManglingStrategy.Mangle(newPath));

                if (EnableEntityCaching) {
                    TEntity entityToStoreInCache = DuplicateImpl(entity);
                    // Note: .AddOrUpdate(): Operations on the ConcurrentDictionary are thread safe. Here we only do a single lookup
                    _entityCache.AddOrUpdate(
                        entity.Id,
                        entityToStoreInCache,
                        (key, oldEntity) => entityToStoreInCache);
                }

                // Listeners are notified only after the file and cache are both updated. The
                // notification happens while the lock is still held.
                InvokeChanged(repositoryChanged);

                return repositoryChanged.ChangeType;
            }
        }

        /// <summary>
        /// Remove does not check IsReadonly and does not take _syncLock. File.Delete does not throw
        /// for a file that does not exist, so removing an absent id still reports Removed. Other
        /// failures are wrapped in RepositoryRemoveFailedException.
        /// </summary>
        public override RepositoryChangeInfo Remove(EntityId key) {
            TryRemoveFromEntityCache(key);
            var path = Id2Path(key);
            HandleMissingEntity(path, key);
            TryRemoveFromFileSystemPathCache(key);

            var fsPath = StreamResolver.ManglingStrategy.Mangle(path);

            try {
                File.Delete(fsPath);
            }
            catch (Exception e) {
                throw new RepositoryRemoveFailedException(this, key, e);
            }

            // DateTime.Now is used here because there is no file left to read a time from.
            _fileSystemCache.LastWriteTime = DateTime.Now;
            InvokeChanged(
                RepositoryChangedMessage.Removed<TEntity>(key));
            return RepositoryChangeInfo.Removed;
        }

        private bool TryRemoveFromFileSystemPathCache(EntityId key)
            => _fileSystemCache.Entity2PathCache
                .TryRemove(key, out string temp);

        /// <summary>
        /// An evicted entity is disposed if it implements IDisposable. The method returns false
        /// whenever caching is disabled, whether or not the id was present.
        /// </summary>
        protected bool TryRemoveFromEntityCache(EntityId key) {
            var result = false;
            if (EnableEntityCaching) {
                result = _entityCache.TryRemove(key, out TEntity temp);
                if (result)
                    (temp as IDisposable)?.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Duplication decides how callers are isolated from cached instances. A null entity yields
        /// null rather than an exception.
        /// </summary>
        protected virtual TEntity DuplicateImpl(TEntity entity)
            => entity?.DuplicateMe();

        /// <summary>
        /// This hook is called by Save with the original id's path, and by Remove before deletion.
        /// It does nothing by default.
        /// </summary>
        protected virtual void HandleMissingEntity(string path, EntityId key) { }

        private readonly HackyClass _stateICouldNotRefactor = new HackyClass();

        /// <summary>
        /// This returns the message from the most recent Save on this instance, or null before any
        /// save.
        /// </summary>
        protected RepositoryChangedMessage HackyMessage => _stateICouldNotRefactor._msg;
        protected IProductContext HackyCustomCtx => _stateICouldNotRefactor._customContextForXMLDeserialization;
    }
}
