using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

using Welnevan.FileWatcher;
using Welnevan.Utils;
using System.Linq;

namespace Welnevan.ProductModeling.LegacyCMF {
    public class MissingSerializationArgsException : CMFException {
        public Type Type { get; private set; }
        public string[] ArgNames { get; private set; }
        public MissingSerializationArgsException(Type type, bool serialize, params string[] argNames)
            : base(BuildMessage(type, serialize, argNames), (Exception)null) {
            Type = type;
            ArgNames = argNames;
        }

        /// <summary>
        /// Builds e.g. "Serialization arguments required for Foo.Deserialize(): a,b" with no space
        /// after commas.
        /// </summary>
        private static string BuildMessage(Type type, bool serialize, string[] argNames) {
            var sb = new StringBuilder();
            var methodName = serialize ? "Serialize()" : "Deserialize()";
            sb.AppendFormat("Serialization arguments required for {0}.{1}: ", type.Name, methodName);
            for (int i = 0; i < argNames.Length; ++i) {
                sb.Append(argNames[i]);
                if (i < argNames.Length - 1)
                    sb.Append(',');
            }
            return sb.ToString();
        }
    }

    /// <remarks>
    /// Relationship between DocumentDefinition and Document:<br/>
    /// -> a DocumentDefinition supplies a root object and knows how to read and write an object <br/>
    /// -> a Document holds the root object and knows where the resource is 
    /// </remarks>
    public abstract class DocumentDefinition : IDocumentDefinition, IRegistratable {
        private Dictionary<LibraryRoot, object> _rootTemplates = new Dictionary<LibraryRoot, object>();

        public XmlLibrary Library { get; private set; }

        /// <summary>
        /// manager of the root object - It is expected that the root objects is created using a manager 
        /// </summary>
        public IObjectManager RootObjectManager { get; protected set; }

        /// <summary>
        /// all managers including the one for the root object
        /// </summary>
        public IObjectManager[] Managers { get; protected set; }        

        /// <summary>
        /// patterns of files to be included
        /// <example><c>"*.sodml"</c></example>
        /// </summary>                        
        public string[] SearchPatterns { get; set; }                

        public int Priority { get; set; }

        public Func<DocumentDefinition, LibraryRoot, object> RootObjectTemplateFunc { get; set; }

        protected DocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers, IEnumerable<string> searchPatterns) {
            // int.MinValue makes a definition rank lowest until a priority is set.
            Priority = int.MinValue;
            RootObjectManager = rootManager;                        
            SearchPatterns = searchPatterns.ToArray();
            Managers = managers.ToArray();
        }

        protected DocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers, params string[] searchPatterns)
            : this(rootManager, managers, (IEnumerable<string>)searchPatterns) {
        }

        protected DocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers) {
            Priority = int.MinValue;
            RootObjectManager = rootManager;                        
            SearchPatterns = new string[] { };
            Managers = managers.ToArray();
        }

        /// <summary>
        /// Templates are read from _rootTemplates but never stored there, so each miss builds a new
        /// template.
        /// </summary>
        public object GetRootObjectTemplate(LibraryRoot libraryRoot, ManagedDocument doc = null) {
            object template;
            if (!_rootTemplates.TryGetValue(libraryRoot, out template))
                template = CreateRootObjectTemplate(libraryRoot, doc);
            return template;
        }

        void IDocumentDefinition.Init(XmlLibrary library) {
            Library = library;
        }

        /// <summary>
        /// This method is intended to provide a dynamic groupping of document files. <br/>
        /// Defaults to no groups.
        /// </summary>
        /// <param name="definedDocuments">
        /// Documents contained in a specified resource root
        /// </param>
        public virtual IEnumerable<DocumentGroup> GroupDocuments(IEnumerable<ManagedDocument> definedDocuments) {
            // Null, not an empty sequence, means no groups; callers must check for null.
            return null;
        }

        /// <summary>
        /// enumerate all matching files in a library root and returns a collection containing the files
        /// </summary>
        /// <param name="root">The root object to match the search patterns against</param>
        /// <returns>A collection containing the file information of the matching files</returns>
        public virtual IEnumerable<FileInfo> EnumerateFiles(LibraryRoot root) {
            var result = new List<FileInfo>();
            foreach (var pattern in SearchPatterns) {
                // Patterns may hold a subfolder; only the directory part is checked so
                // EnumerateFiles does not throw on a missing folder.
                if (Directory.Exists(Path.GetDirectoryName(Path.Combine(root.Directory.FullName, pattern)))) {
                    // Files matching more than one pattern are added once per pattern.
                    var files = root.Directory.EnumerateFiles(pattern);                
                    result.AddRange(files);                            
                }
            }            
            return result;
        }

        /// <summary>
        /// returns an instance of the root object which can initialize new documents
        /// </summary>
        protected virtual object CreateRootObjectTemplate(LibraryRoot root, ManagedDocument doc = null) {
            // Without a template function the root comes from the manager's defaults in a temporal
            // container, not from a file.
            if (RootObjectTemplateFunc == null)
                return CreateDefaultRootObject();
            return RootObjectTemplateFunc(this, root);
        }

        public object CreateDefaultRootObject() {
            // Library is set only by Init, so this must not run before the definition is
            // registered.
            var container = Library.CreateTemporalContainer();
            var result = RootObjectManager.CreateUninitialized(container);
            RootObjectManager.AsCMFInternal().FillWithDefaults(container, result, true, false);
            return result;
        }

        public object LoadTemplateFromAssemblyResource(Assembly assembly, string resourceId, ManagedDocument doc) {
            // GetManifestResourceStream yields null for an unknown resource id; the null is passed
            // on to Deserialize.
            using (var stream = assembly.GetManifestResourceStream(resourceId)) {
                var ctx = new ManagedDeserializationContext(Library);
                ctx.CurrentDocument = doc;
                return Deserialize(stream, ctx);
            }
        }

        public abstract void Serialize(Object rootObject, Stream stream, ManagedSerializationContext ctx);

        public abstract object Deserialize(Stream stream, ManagedDeserializationContext ctx);
    }

    public class DocumentGroup : IObjectContext {
        private readonly List<ManagedDocument> _documents = new List<ManagedDocument>();

        public string Id { get; private set; }
        public XmlLibrary Library { get; internal set; }
        public IDocumentDefinition Definition { get; internal set; }        
        public IEnumerable<ManagedDocument> Documents { get { return _documents; } }

        public DocumentGroup(string id, params ManagedDocument[] documents) {
            Id = id;
            AddRange(documents);
        }

        public object GetObject(Type type, string id, object parameters = null, ICreationContext creationContext = null) {
            return Library.GetObject(type, id, parameters, creationContext);
        }

        public void Add(ManagedDocument document) {
            _documents.Add(document);
            document.Group = this;
        }

        /// <summary>
        /// documents is enumerated twice, so a lazy sequence must give the same items both times.
        /// </summary>
        public void AddRange(IEnumerable<ManagedDocument> documents) {
            _documents.AddRange(documents);
            foreach (var doc in documents) {
                doc.Group = this;
            }
        }
    }

    /// <summary>
    /// used as a quick ref to the document
    /// </summary>
    public class DocumentHolder {
        /// <summary>
        /// is null if no document is created. In this case a warning
        /// should be shown to the user
        /// </summary>
        public ManagedDocument CurrentDocument { get; private set; }

        public DocumentHolder(ManagedDocument doc) {
            CurrentDocument = doc;
        }
    }

    public class DocumentLoadException : Exception {
        public DocumentLoadException(string id, Exception inner) : base(string.Format("Cannot load document <{0}> !", id), inner) { }
    }

    /// <summary>
    /// a (smart) proxy utility class, which comforms to the COW object duplication
    /// mechanism that is used by the framework. Further this view controls a working copy
    /// of the edited document.<br/><br/>
    /// 
    /// All references which have been manually duplicated by this view, can be <br/>
    /// returned and restored to a given state (e.g. a restore point).
    /// </summary>       
    public class DocumentView : ObjectContainer {
        private object _originalRootObject;
        private bool _saved;
        
        public ManagedDocument Document { get; private set; }
        public object EditedRootObject { get; private set; }

        /// <summary>
        /// The parent container passed to the base constructor is the object cache; this cast
        /// relies on that.
        /// </summary>
        private IObjectCache Cache { get { return (IObjectCache)ParentContainer; } }

        public bool IsNewDocument { get; private set; }

        internal DocumentView() : base(null, new BasicObjectCache()) {
        }
        
        /// <summary>
        /// Builds DocumentView&lt;TRoot&gt; by reflection with the root manager's type so the typed
        /// Create can cast the result.
        /// </summary>
        public static DocumentView Create(ManagedDocument document) {
            var tRoot = document.Definition.RootObjectManager.ObjectType;
            var view = (DocumentView)typeof(DocumentView<>).CreateGenericInstance(tRoot);
            view.Init(document);            
            return view;
        }

        private void Init(ManagedDocument document) {
            Document = document;
            Library = document.Library;
            // The original copy skips the cache, so edits through the cached working copy never
            // reach it; Restore relies on this.
            _originalRootObject = DuplicateManagedObject(Document.RootObject);
            // The edited copy goes through the cache so objects it reaches are duplicated into
            // this view.
            EditedRootObject = DuplicateManagedObject(Document.RootObject, true);    
        }
        
        public static DocumentView CreateNew(LibraryRoot root, IDocumentDefinition definition) {
            var doc = ManagedDocument.Create(definition);
            // The template is set as root before Create so the view's original and edited copies
            // are built from it.
            doc.RootObject = definition.GetRootObjectTemplate(root, doc);
            var view = Create(doc);
            view.IsNewDocument = true;
            view._newDocRoot = root;
            return view;
        }
        
        public static DocumentView<TRoot> Create<TRoot> (ManagedDocument<TRoot> document) {
            return (DocumentView<TRoot>)Create((ManagedDocument)document);
        }        

        private object DuplicateManagedObject(object obj, bool useCache = false) {
            DuplicationContext ctx = useCache ? 
                new ManagedDuplicationContext(Library, Cache) :
                new DuplicationContext(Library, null, null);
            return ctx.Duplicate(obj);            
        }

        public void Save(bool saveToFilesystem = true) {
            if (IsNewDocument)
                throw new InvalidOperationException("DocumentView.Save() can't be called on new unsaved documents! Use .SaveAs() instead!");
            // Marked before writing, so Restore also puts back the document's root after an
            // in-memory save.
            _saved = true;
            
            // The edited object is duplicated again so later edits in the view do not change what
            // the document now holds.
            var saveFromObj = DuplicateManagedObject(EditedRootObject, true);
            Document.ReplaceRoot(saveFromObj);                        
            if (saveToFilesystem) {
                Document.Save();
                // Only a save to disk moves the restore point; an in-memory save can still be
                // undone by Restore.
                _originalRootObject = DuplicateManagedObject(saveFromObj);
            }
        }

        public void SaveAs(LibraryRoot root, string relativePath) {
            var info = root.GetSubfile(relativePath);
            SaveAs(info);
        }

        public void SaveAs(string relativePath) {
            // A new document has no Root yet, so the root given to CreateNew is used instead.
            var root = IsNewDocument ? _newDocRoot : Document.Root;
            if (root == null)
                throw new NullReferenceException(":(");
            SaveAs(root, relativePath);
        }

        private LibraryRoot _newDocRoot = null;

        public void SaveAs(FileInfo fileInfo) {
            // A new document must still be unbound; the same ManagedDocument is given its file and
            // then saved.
            if (IsNewDocument) {
                if (Document.FileInfo != null || Document.Status != DocumentStatus.New)
                    throw new CMFException("DocumentView: Inconsistent state!", (Exception)null);
                Document.Init(_newDocRoot, fileInfo);
                // IsNewDocument has to be cleared before Save, which refuses new documents.
                IsNewDocument = false;
                Save();
                _newDocRoot = null;
            } else {
                var root = Document.Root;
                // Save-as of an existing document binds the view to a fresh ManagedDocument; the
                // old one keeps its file and root.
                Document = ManagedDocument.Create(Document.Definition);
                Document.Init(root, fileInfo);
                Save(); 
            }            
        }

        /// <summary>
        /// restores the edited document to its last saved state
        /// </summary>
        public void Restore() {            
            // The cache is emptied first so the new working copy is duplicated afresh, not taken
            // from earlier edits.
            Cache.Clear(false);            
            EditedRootObject = DuplicateManagedObject(_originalRootObject, true);

            // The document's root is only put back if a Save changed it since the last restore
            // point.
            if (_saved) {
                var restoreObj = DuplicateManagedObject(_originalRootObject);
                Document.ReplaceRoot(restoreObj);
                _saved = false;
            }
        }

        protected override void ObjectIdChanged(IObjectManager manager, object obj, string prevId) {
            // Keeps cache keys in step when an object in the view is renamed.
            Cache.ChangeIdOfManagedObject(manager, obj, prevId);
        }
    }

    public class DocumentView<TRoot> : DocumentView {
        internal DocumentView() {
        }

        public new ManagedDocument<TRoot> Document { get { return (ManagedDocument<TRoot>)base.Document; } }
        public static DocumentView<TRoot> Create(ManagedDocument<TRoot> document) {
            return DocumentView.Create<TRoot>(document);
        }

        public new TRoot EditedRootObject { get { return (TRoot)base.EditedRootObject; } }
    }

    /// <summary>
    /// Enables the monitoring of changes in the filesystem and provides access to a fully
    /// parsed document, holding only those references, which have been resolved (all others
    /// are defaulted to the library's instances)
    /// </summary>
    public class DocumentWatcher {
        private Dictionary<string, ManagedDocument> _documents = new Dictionary<string, ManagedDocument>();
        private Dictionary<string, WatcherEx> _watchers = new Dictionary<string, WatcherEx>();
        private List<FileInfo> _createdDocuments = new List<FileInfo>();

        public event Action<string, string> Created; // document and path of a created file
        /// <summary>
        /// A public field, not an event, so any holder may overwrite or call it directly.
        /// </summary>
        public Action Changed;
        private bool _notifyChanged;
        private bool _enabled;

        public bool Enabled {
            get { return _enabled; }
            set {
                if (_enabled == value)
                    return;
                _enabled = value;
                EnableWatchers(value);
            }
        }

        private IEnumerable<WatcherEx> Watchers { get { return _watchers.Values; } }

        internal IEnumerable<FileInfo> CreatedDocuments { get { return _createdDocuments; } }

        /// <summary>
        /// Create a Watcher which listens for all changes to any documents as specified
        /// by each of the resource dispatchers.
        /// </summary>
        public DocumentWatcher(IEnumerable<ManagedDocument> documents) {
            RegisterDocuments(documents);
        }

        /// <summary>
        /// Create a Watcher which listens for all changes to any documents as specified
        /// by each of the resource dispatchers.
        /// Uses the library CMD data as search info
        /// </summary>
        public DocumentWatcher(XmlLibrary library) : this(library.Documents) {
            // Each root gets one watcher for all files below it, keyed by the root path alongside
            // the per-document watchers.
            foreach (var root in library.Roots)
                _watchers[root.Path] = GetWatcher(root.Path, true, "*.*", true);
        }
        
        private void fileWatcher_EventRenamed(object sender, WatcherExEventArgs e) {
            HandleFileWatcherEvent("Renamed", "N/A", e.Arguments == null ? "Null argument object"
                : ((RenamedEventArgs)e.Arguments).FullPath);
        }

        private void fileWatcher_EventDeleted(object sender, WatcherExEventArgs e) {
            HandleFileWatcherEvent("Deleted", "N/A", e.Arguments == null ? "Null argument object"
                : ((FileSystemEventArgs)e.Arguments).FullPath);
            // Reads e.Arguments without the null check used just above, and removes only a watcher
            // keyed by that exact path.
            RemoveWatcher(((FileSystemEventArgs)e.Arguments).FullPath);
        }

        private void fileWatcher_EventCreated(object sender, WatcherExEventArgs e) {
            HandleFileWatcherEvent("Created", "N/A", e.Arguments == null ? "Null argument object"
                : ((FileSystemEventArgs)e.Arguments).FullPath);
        }

        private void fileWatcher_EventChanged(object sender, WatcherExEventArgs e) {
            HandleFileWatcherEvent("Change", e.Filter.ToString(), e.Arguments == null ? "Null argument object"
                : ((FileSystemEventArgs)e.Arguments).FullPath);
        }

        private void fileWatcher_EventPathAvailability(object sender, WatcherExEventArgs e) {
            var data = e.Arguments as PathAvailablitiyEventArgs;
            // Only a path becoming unavailable is treated, as a delete of the watched file.
            if (data == null || data.PathIsAvailable)
                return;
            // The watcher's path and filter together give back the file path used as the
            // registration key.
            var path = Path.Combine(e.Watcher.Path, e.Watcher.Filter);
            HandleResourceChange("Deleted", path);
            UnregisterResource(path);
            
        }

        private WatcherEx GetWatcher(string path, bool useFilter = true, string filter = null, bool includeSubFolders = false) {
            // With no filter the file name of the path is used, so a watcher on a file path covers
            // only that file.
            var info = new WatcherInfo() {
                ChangesFilters = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime,
                IncludeSubFolders = includeSubFolders,
                WatchesFilters = WatcherChangeTypes.All,
                FileFilter = useFilter ? (!String.IsNullOrEmpty(filter) ? filter : (Path.GetFileName(path))) : null,
                WatchForDisposed = false,
                WatchForError = false,
                WatchPath = Directory.Exists(path) ? path : Path.GetDirectoryName(path),
                BufferKBytes = 8, // 8KB = 64Kb
                MonitorPathInterval = 250
            };
            var result = new WatcherEx(info);
            ManageEventHandlers(result, true);
            return result;
        }

        private void RemoveWatcher(string fileName) {
            if (!_watchers.ContainsKey(fileName))
                return;
            var watcher = _watchers[fileName];
            _watchers.Remove(fileName);
            watcher.Dispose();
        }

        private void ManageEventHandlers(WatcherEx fileWatcher, bool add) {
            if (fileWatcher == null)
                return;
            if (add) {
                fileWatcher.EventChangedAttribute += fileWatcher_EventChanged;
                fileWatcher.EventChangedCreationTime += fileWatcher_EventChanged;
                fileWatcher.EventChangedDirectoryName += fileWatcher_EventChanged;
                fileWatcher.EventChangedFileName += fileWatcher_EventChanged;
                fileWatcher.EventChangedLastAccess += fileWatcher_EventChanged;
                fileWatcher.EventChangedLastWrite += fileWatcher_EventChanged;
                fileWatcher.EventChangedSecurity += fileWatcher_EventChanged;
                fileWatcher.EventChangedSize += fileWatcher_EventChanged;
                fileWatcher.EventCreated += fileWatcher_EventCreated;
                fileWatcher.EventDeleted += fileWatcher_EventDeleted;
                fileWatcher.EventRenamed += fileWatcher_EventRenamed;
                fileWatcher.EventPathAvailability += fileWatcher_EventPathAvailability;
            } else {
                fileWatcher.EventChangedAttribute -= fileWatcher_EventChanged;
                fileWatcher.EventChangedCreationTime -= fileWatcher_EventChanged;
                fileWatcher.EventChangedDirectoryName -= fileWatcher_EventChanged;
                fileWatcher.EventChangedFileName -= fileWatcher_EventChanged;
                fileWatcher.EventChangedLastAccess -= fileWatcher_EventChanged;
                fileWatcher.EventChangedLastWrite -= fileWatcher_EventChanged;
                fileWatcher.EventChangedSecurity -= fileWatcher_EventChanged;
                fileWatcher.EventChangedSize -= fileWatcher_EventChanged;
                fileWatcher.EventCreated -= fileWatcher_EventCreated;
                fileWatcher.EventDeleted -= fileWatcher_EventDeleted;
                fileWatcher.EventRenamed -= fileWatcher_EventRenamed;
                fileWatcher.EventPathAvailability -= fileWatcher_EventPathAvailability;
            }
        }

        private void HandleFileWatcherEvent(string eventName, string filterName, string fileName) {
            HandleResourceChange(eventName, fileName);
        }

        /// <summary>
        /// Handle all change events which happen below a certain folder.
        /// Changes are handled immediately going down the path to find the resource entry
        /// and then triggering that resource entry to handle the event
        /// </summary>
        private void HandleResourceChange(string eventName, string fileName) {
            ManagedDocument resource = null;
            // Lookup is by full path as given by the event, so case or form must match the
            // registered FullPath.
            if (!_documents.TryGetValue(fileName, out resource)) {
                // Unknown files are recorded only when created; other events for them are dropped.
                if (eventName == "Created") {
                    _createdDocuments.Add(new FileInfo(fileName));
                    if (Created != null)
                        Created(Path.GetFileNameWithoutExtension(fileName), Path.GetDirectoryName(fileName));
                    _notifyChanged = true;
                }
                return;
            }

            switch (eventName) {
                case "Deleted":
                    // Renamed and Created events for known documents leave their status unchanged.
                    resource.Status = DocumentStatus.Deleted;
                    break;
                // "Change" must match the name passed by fileWatcher_EventChanged.
                case "Change":
                    resource.Status = DocumentStatus.Invalid;
                    break;
            }
        }
        
        /// <summary>
        /// Set the enabled status in all watchers to the appropriate value
        /// Note that when files are created while the filewatcher is active, it has to
        /// be disabled and reenabled for the files to be re-parsed.
        /// </summary>
        private void EnableWatchers(bool enable) {
            foreach (var watcher in _watchers.Values) {
                if (enable)
                    watcher.Start();
                else
                    watcher.Stop();
            }

            // On disabling, created files that have since vanished are removed from the list.
            if (!enable)
                CheckCreatedDocuments();
        }

        /// <summary>
        /// Make sure all entries which may have been created while the watchers were
        /// active are in place
        /// </summary>
        private void CheckCreatedDocuments() {
            foreach (var document in _createdDocuments.ToArray()) {
                if (!document.Exists)
                    _createdDocuments.Remove(document);
            }
        }

        /// <summary>
        /// Fire any events which may have been accumulated while the watchers were being
        /// handled
        /// </summary>
        private void FireEvents() {
            if (!_notifyChanged)
                return;
            // reset event
            _notifyChanged = false;
            if (Changed != null)
                Changed();
        }

        private void RegisterDocument(string path, ManagedDocument resource) {
            // A path is registered once; later documents for the same path are ignored.
            if (_documents.ContainsKey(path))
                return;

            _documents[path] = resource;
            _watchers[path] = GetWatcher(path, true, null);
        }

        private void UnregisterResource(string path) {
            if (!_documents.ContainsKey(path))
                return;
            _documents.Remove(path);
            RemoveWatcher(path);
        }

        public void RegisterDocument(ManagedDocument document) {
            RegisterDocument(document.FullPath, document);
        }

        public void RegisterDocuments(IEnumerable<ManagedDocument> documents) {
            foreach (var document in documents)
                RegisterDocument(document);
        }    

        public void ClearCreatedDocuments() {
            _createdDocuments.Clear();
        }
    }
}
