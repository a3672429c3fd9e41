using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Utils;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// A library whose managed objects live in documents under its roots. Document definitions
    /// registered with it find their files when registrations close; the documents of a
    /// definition are read then, or earlier when one of their objects is asked for.
    /// </summary>
    public class XmlLibrary : Library
    {
        private readonly List<LibraryRoot> _roots;
        private readonly List<IDocumentDefinition> _documentDefinitions = new List<IDocumentDefinition>();
        private readonly List<ManagedDocument> _documents = new List<ManagedDocument>();
        private readonly List<DocumentGroup> _documentGroups = new List<DocumentGroup>();
        private readonly HashSet<IDocumentDefinition> _loadedDefinitions = new HashSet<IDocumentDefinition>();

        public XmlLibrary(string mainRootPath) : this(new BasicObjectCache(), mainRootPath) { }
        public XmlLibrary(params LibraryRoot[] libraryRoots) : this(new BasicObjectCache(), libraryRoots) { }
        public XmlLibrary(IEnumerable<LibraryRoot> libraryRoots) : this(new BasicObjectCache(), libraryRoots) { }
        public XmlLibrary(IObjectCache cache, string mainRootPath) : this(cache, LibraryRoot.CreateMainRoot(mainRootPath)) { }
        public XmlLibrary(IObjectCache cache, params LibraryRoot[] libraryRoots) : this(cache, (IEnumerable<LibraryRoot>)libraryRoots) { }

        public XmlLibrary(IObjectCache cache, IEnumerable<LibraryRoot> libraryRoots) : base(cache)
        {
            _roots = libraryRoots.ToList();
        }

        public IEnumerable<LibraryRoot> Roots => _roots;

        /// <summary>
        /// The root named as main root, else the first root.
        /// </summary>
        public LibraryRoot MainRoot => _roots.FirstOrDefault(r => r.IsMainRoot) ?? _roots.FirstOrDefault();

        public IEnumerable<IDocumentDefinition> DocumentDefinitions => _documentDefinitions;

        public IEnumerable<ManagedDocument> Documents => _documents;

        public IEnumerable<DocumentGroup> DocumentGroups => _documentGroups;

        #region Registration

        protected override void RegisterInstance(IRegistratable registratable)
        {
            var definition = registratable as IDocumentDefinition;
            if (definition == null)
            {
                base.RegisterInstance(registratable);
                return;
            }
            if (_documentDefinitions.Contains(definition))
                return;
            definition.Init(this);
            _documentDefinitions.Add(definition);
            if (RegistrationsClosed)
                DiscoverDocuments(definition);
        }

        /// <summary>
        /// Lets the caller change the document definitions whose root objects are of type T, for
        /// example their search patterns, before registrations close.
        /// </summary>
        public void ModifyDocumentDefinitions<T>(Action<IDocumentDefinition> modify)
        {
            foreach (var definition in _documentDefinitions.Where(d => typeof(T).IsAssignableFrom(d.RootObjectManager.ObjectType)).ToArray())
                modify(definition);
        }

        /// <summary>
        /// Finishes the managers, finds the documents of every definition, then reads them, the
        /// definitions of higher priority first.
        /// </summary>
        public override void CloseRegistrations(bool diagnostic = false)
        {
            if (RegistrationsClosed)
                return;
            base.CloseRegistrations(diagnostic);
            var definitions = OrderedDefinitions().ToArray();
            foreach (var definition in definitions)
                DiscoverDocuments(definition);
            foreach (var definition in definitions)
                EnsureLoaded(definition);
        }

        private IEnumerable<IDocumentDefinition> OrderedDefinitions()
        {
            return _documentDefinitions
                .OrderByDescending(d => d.RootObjectManager.AsCMFInternal().Services.SerializationPriority)
                .ThenByDescending(d => d.Priority);
        }

        private void DiscoverDocuments(IDocumentDefinition definition)
        {
            var documents = new List<ManagedDocument>();
            foreach (var root in _roots)
            {
                var seen = new HashSet<string>(_documents.Where(d => d.Definition == definition).Select(d => d.FullPath));
                foreach (var file in definition.EnumerateFiles(root))
                {
                    if (!seen.Add(file.FullName))
                        continue;
                    var document = ManagedDocument.Create(definition);
                    document.Init(root, file);
                    documents.Add(document);
                }
            }
            var groups = definition.GroupDocuments(documents);
            if (groups == null)
                return;
            foreach (var group in groups)
            {
                group.Library = this;
                group.Definition = definition;
                _documentGroups.Add(group);
            }
        }

        private void EnsureLoaded(IDocumentDefinition definition)
        {
            // Marked first, so a document that asks for objects of its own definition while it
            // is read sees the objects read so far instead of reading itself again.
            if (!RegistrationsClosed || !_loadedDefinitions.Add(definition))
                return;
            foreach (var document in _documents.Where(d => d.Definition == definition).ToArray())
            {
                if (document.RootObject == null)
                    document.Reload();
            }
        }

        private IEnumerable<IDocumentDefinition> DefinitionsOf(IObjectManager manager)
        {
            return OrderedDefinitions().Where(d => d.Managers.Contains(manager));
        }

        #endregion

        #region Documents

        internal void AddDocument(ManagedDocument document)
        {
            if (!_documents.Contains(document))
                _documents.Add(document);
        }

        internal void RemoveDocument(ManagedDocument document)
        {
            _documents.Remove(document);
        }

        /// <summary>
        /// The documents that hold objects of type T, read.
        /// </summary>
        public IEnumerable<ManagedDocument> GetAllDocuments<T>()
        {
            var manager = this.GetManagerChecked(typeof(T));
            var definitions = DefinitionsOf(manager).ToArray();
            foreach (var definition in definitions)
                EnsureLoaded(definition);
            return _documents.Where(d => definitions.Contains(d.Definition)).ToArray();
        }

        /// <summary>
        /// The document of that name among those that hold objects of type T, or null.
        /// </summary>
        public ManagedDocument GetDocument<T>(string name)
        {
            return GetAllDocuments<T>().FirstOrDefault(d => d.Name == name);
        }

        /// <summary>
        /// The document that holds the object, or null.
        /// </summary>
        public ManagedDocument DocumentOf(object obj)
        {
            var manager = GetManager(obj.GetType());
            return _documents.FirstOrDefault(d => ReferenceEquals(d.RootObject, obj)
                                                  || (manager != null && d.GetAll(manager).Contains(obj))
                                                  || (d.RootObject != null && this.EnumerateWithChildren(d.RootObject, false).Contains(obj)));
        }

        public DocumentGroup GetDocumentGroup(string name)
        {
            var group = _documentGroups.FirstOrDefault(g => g.Id == name);
            if (group != null)
                EnsureLoaded(group.Definition);
            return group;
        }

        /// <summary>
        /// A view on a new document of the definition whose root is of type T, to be saved into
        /// the main root.
        /// </summary>
        public DocumentView<T> EditNewDocumentInMainRoot<T>()
        {
            var definition = _documentDefinitions.First(d => d.RootObjectManager.ObjectType == typeof(T));
            return MainRoot.EditNewDocument<T>(definition);
        }

        #endregion

        #region Managed objects

        public T GetManaged<T>(string id)
        {
            return (T)FindManagedObject(this.GetManagerChecked(typeof(T)), id);
        }

        public IEnumerable<T> GetAllManaged<T>()
        {
            var manager = this.GetManagerChecked(typeof(T));
            return DefinitionsOf(manager).ToArray()
                .SelectMany(definition =>
                {
                    EnsureLoaded(definition);
                    return _documents.Where(d => d.Definition == definition).ToArray();
                })
                .SelectMany(d => d.GetAll(manager))
                .Cast<T>()
                .ToArray();
        }

        protected override object FindManagedObject(IObjectManager manager, string id)
        {
            if (!manager.HasId)
                return null;
            foreach (var definition in DefinitionsOf(manager).ToArray())
            {
                EnsureLoaded(definition);
                foreach (var document in _documents.Where(d => d.Definition == definition).ToArray())
                {
                    var result = document.GetObject(manager, id);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }

        #endregion
    }
}
