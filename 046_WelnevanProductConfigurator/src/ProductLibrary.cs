/*
 * ProductLibrary is a scripting library that joins library roots, an object cache and a set of
 * functionality managers into the configurator's store of product definitions. Its constructor
 * merges the managers' script interfaces and user types with the XML database ones, writes the
 * default settings file and folders when they are absent, and sorts the managers by loading
 * priority. It then loads the Ruby function files and registers the document definitions, with
 * each manager registering itself last. Callers then read definitions through the base class's
 * managed-object lookups, start new ones with EditNewProductDefinition and build instances in bulk
 * with CacheDefaultProducts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductConfigurator.Data;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator
{
    public class ProductLibrary : ScriptingLibrary
    {
        /// <summary>
        /// The folder sits under the application's base directory, and the constructor adds it to
        /// the interpreter's search path.
        /// </summary>
        public static readonly string RubyLibrariesPath =
            System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RubyLibraries");

        public const string DefaultLanguage = "en";

        public const string SettingsFile = "librarysettings.xml";
        private IFunctionalityManager[] _functionalityManagers;

        /// <summary>
        /// A public delegate field; NotifyChanged calls it only when a handler is attached.
        /// </summary>
        public Action Changed;
        public ObjectDictionary Data { get; private set; }

        public string Name
        {
            // The name comes from the main root's folder name, not from the settings.
            get { return MainRoot.Directory.Name; }
        }

        [Obsolete("A library has no definite single path anymore! Use the LibraryRoot!")]
        public string Path
        {
            get { return MainRoot.Path; }
        }

        /// <summary>
        /// Reads and writes go straight to the script interpreter, so the library keeps no separate
        /// copy.
        /// </summary>
        public MeasurementSystem MeasurementSystem
        {
            get { return ScriptInterpreter.MeasurementSystem; }
            set { ScriptInterpreter.MeasurementSystem = value; }
        }

        public string CurrentLanguageId
        {
            get { return ScriptInterpreter.CurrentLanguageId; }
            set { ScriptInterpreter.CurrentLanguageId = value; }
        }

        public LibrarySettings Settings { get; private set; }

        public XmlDatabaseExtensionHandler XmlDatabaseExtensionHandler { get; private set; }

        public IEnumerable<string> ProductDefinitionNames
        {
            // The query is deferred, so each enumeration reads the managed definitions again.
            get { return GetAllManaged<ProductDefinition>().Select(pd => pd.Name); }
        }

        /// <summary>
        /// Each shorter constructor fills in defaults: a single path becomes the main root, and a
        /// missing cache becomes a new BasicObjectCache.
        /// </summary>
        public ProductLibrary(string path, params IFunctionalityManager[] functionalityManagers)
            : this(new[] {LibraryRoot.CreateMainRoot(path)}, functionalityManagers)
        {
        }

        public ProductLibrary(IObjectCache cache, string path, params IFunctionalityManager[] functionalityManagers)
            : this(cache, new[] {LibraryRoot.CreateMainRoot(path)}, functionalityManagers)
        {
        }

        public ProductLibrary(IEnumerable<LibraryRoot> roots, params IFunctionalityManager[] functionalityManagers)
            : this(new BasicObjectCache(), roots, functionalityManagers)
        {
        }

        public ProductLibrary(IObjectCache cache, IEnumerable<LibraryRoot> roots,
                              params IFunctionalityManager[] functionalityManagers)
            : base(cache, roots, GatAllScriptInterfaces(functionalityManagers),
                   GetAllUserTypes(functionalityManagers))
        {
            Data = new ObjectDictionary();
            CachingEnabled = true;

            _functionalityManagers = functionalityManagers;
            ScriptInterpreter.AddSearchPath(RubyLibrariesPath);

            // Settings must exist before the two steps below, because both of them read it.
            Settings = new LibrarySettings(this);

            // Only the main root is checked, and when the file is missing the current settings are
            // saved to create it.
            CreateSettingsFileOnNeed();
            CreateLibraryRootsOnNeed();

            // Array.Sort with a key array reorders the manager array in place by ascending
            // LoadingPriority, for example priorities 5, 1, 3 become 1, 3, 5. The same array
            // object is the caller's params array and is later passed to RegisterManagers, so
            // managers register in this order.
            Array.Sort(_functionalityManagers.Select(fm => fm.LoadingPriority).ToArray(), _functionalityManagers);

            XmlDatabaseExtensionHandler = new XmlDatabaseExtensionHandler(this);

            // XML database types are registered only if their folder already exists at
            // construction time.
            if (Directory.Exists(Settings.LibraryRoots.XmlDatabasesFull))
            {
                this.Register<XmlDatabase, XmlDatabaseRecord>();
                XmlDbDocumentDefinition.Register(this);
            }

            // Functions are loaded before any manager registers, and false is passed so that
            // loading does not use the throwing mode that the public call uses by default.
            ReloadFunctions(false);
            RegisterManagers(functionalityManagers);
        }

        protected static IEnumerable<Type> GatAllScriptInterfaces(IEnumerable<IFunctionalityManager> functionalityManagers)
        {
            // The script interfaces of all managers are flattened into one sequence, and the XML
            // database interface is added without duplicates.
            return functionalityManagers.SelectMany(fm=>fm.KnownScriptInterfaces,(fm,bt)=>bt).Union(new[]{typeof(XmlDatabaselInterpretationInterface)}).Distinct();
        }
        protected static IEnumerable<TypeDescriptor> GetAllUserTypes(IEnumerable<IFunctionalityManager> functionalityManagers)
        {
            return functionalityManagers.SelectMany(fm => fm.KnownUserTypes, (fm, t) => t).Union(new[]{XmlDatabaseType.Instance}).Distinct();
        }

        private void RegisterManagers(IFunctionalityManager[] managers)
        {
            // Profile and product document definitions are registered before any manager's own
            // Register call.
            CommonTypes.XmlProfileDocumentDefinition.Register(this);
            ProductDocumentDefinition.Register(this);

            foreach (IFunctionalityManager fm in managers)
                fm.Register(this);
        }

        private void CreateSettingsFileOnNeed()
        {
            if (!MainRoot.GetSubfile(SettingsFile).Exists)
                Settings.Save();
        }

        private void CreateLibraryRootsOnNeed()
        {
            // Creates the data, function, report and resource folders named in the settings.
            CreateDirOnNeed(Settings.LibraryRoots.DataFull);
            CreateDirOnNeed(Settings.LibraryRoots.FunctionsFull);
            CreateDirOnNeed(Settings.LibraryRoots.ReportsFull);
            CreateDirOnNeed(Settings.LibraryRoots.ResourcesFull);
        }

        private void CreateDirOnNeed(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        public IEnumerable<ProductDefinition> ProductDefinitions
        {
            get { return GetAllManaged<ProductDefinition>(); }
        }

        public IEnumerable<IFunctionalityManager> FunctionalityManagers
        {
            get { return _functionalityManagers; }
        }

        public int ProductDefinitionsCount
        {
            // Counting enumerates every product definition on each call.
            get { return ProductDefinitions.Count(); }
        }

        public void RemoveProductDefinition(ProductDefinition ProductDefinition)
        {
            // Always throws; definitions are removed by deleting their document.
            throw new InvalidOperationException("Use Document.Delete()!");
        }

        public void ReloadFunctions(bool throwException = true)
        {
            var dir = new DirectoryInfo(Settings.LibraryRoots.FunctionsFull);
            // When the folder is missing, the interpreter is not called at all.
            if (dir.Exists)
            {
                var dict = new Dictionary<string, string>();
                // Only top-level *.rb files are read, and each one is keyed by its file name
                // without the folder.
                foreach (FileInfo f in dir.EnumerateFiles("*.rb"))
                {
                    string txt = File.ReadAllText(f.FullName);
                    dict[f.Name] = txt;
                }
                ScriptInterpreter.SetLibraryFunctionsCode(dict, throwException, LowerCasePreprocessor.Instance);
            }
        }

        public IFunctionalityManager GetFunctionalityManager(FunctionalityFlags functionalityType)
        {
            // Returns the first manager in loading-priority order whose flags contain every bit of
            // the requested type. First throws when no manager matches, and a request for None
            // matches the first manager.
            return _functionalityManagers.First(mgr => mgr.ManagedFunctionalityTypes.HasFlag(functionalityType));
        }

        public ProductDefinition GetProductDefinition(string name)
        {
            return GetManaged<ProductDefinition>(name);
        }

        public bool ContainsProductDefinition(string name)
        {
            // A null lookup result counts as absent.
            return GetProductDefinition(name) != null;
        }

        public DocumentView<ProductDefinition> EditNewProductDefinition(params IFunctionalityManager[] functionalityManagers)
        {
            // The cast selects the IEnumerable overload instead of calling this method again.
            return EditNewProductDefinition((IEnumerable<IFunctionalityManager>)functionalityManagers);
        }

        public DocumentView<ProductDefinition> EditNewProductDefinition(IEnumerable<IFunctionalityManager> functionalityManagers)
        {
            // An empty parameter collection is used.
            var paramDef = new ParameterDefinitionCollection();
            return EditNewProductDefinition(paramDef, functionalityManagers);
        }

        public DocumentView<ProductDefinition> EditNewProductDefinition(ParameterDefinitionCollection paramDef, params IFunctionalityManager[] functionalityManagers)
        {
            return EditNewProductDefinition(paramDef, (IEnumerable<IFunctionalityManager>) functionalityManagers);
        }

        public DocumentView<ProductDefinition> EditNewProductDefinition(ParameterDefinitionCollection paramDef, IEnumerable<IFunctionalityManager> functionalityManagers)
        {
            // The new document is created in the main root, and its root object is the new
            // definition.
            DocumentView<ProductDefinition> doc = EditNewDocumentInMainRoot<ProductDefinition>();
            ProductDefinition pd = doc.EditedRootObject;

            pd.Library = this;


            pd.Settings = new ProductSettings(this,Settings.Parent,Settings.DefaultProductSettings);

            // With a null collection, the definition keeps the parameter definitions it was
            // created with.
            if (paramDef != null)
                pd.ParameterDefinitions = paramDef;

            // One functionality group is created for each given manager, in the order given and
            // not by priority. Each group is created through the document view so that it belongs
            // to the new document.
            foreach (var functionalityManager in functionalityManagers)
            {
                var functionalityDefinition = doc.CreateUninitialized<FunctionalityDefinitionGroup>();
                functionalityDefinition.Init(pd, functionalityManager, null);
                pd.AddFunctionalityDefinitionGroup(functionalityDefinition);
            }

            // Nothing here saves the document; the caller edits and saves it through the returned
            // view.
            return doc;
        }

        public FunctionalityFlags AllManagedFunctioanlities
        {
            get
            {
                // The result is the OR of every manager's flags; with no managers it is None.
                return _functionalityManagers.Aggregate(FunctionalityFlags.None,
                                                        (flags, fm) => flags | fm.ManagedFunctionalityTypes);
            }
        }

        public static FunctionalityFlags[] ListAllFunctionalityTypes()
        {
            // A fixed list of six types, returned as a new array on each call.
            return new[]
                       {
                           FunctionalityFlags.ProductTreeBuilding,
                           FunctionalityFlags.VisualModel,
                           FunctionalityFlags.GUI,
                           FunctionalityFlags.Wireframe,
                           FunctionalityFlags.Drawing,
                           FunctionalityFlags.Report
                       };
        }

        private void NotifyChanged()
        {
            if (Changed != null)
                Changed();
        }

        public ProductCachingFailedException[] CacheDefaultProducts(UpdateOptions updateOptions, bool exceptionOnFailure=false)
        {
            var caches = new List<ProductCachingFailedException>();

            // Each definition builds a product instance only to test that creation succeeds; the
            // instance itself is not kept here.
            foreach (ProductDefinition definition in ProductDefinitions)
            {
                try
                {
                    definition.CreateProductInstance(updateOptions);
                }
                catch (Exception ex)
                {
                    var cache = new ProductCachingFailedException(definition, ex);
                    // With exceptionOnFailure set, the first failure is thrown and the remaining
                    // definitions are skipped. Otherwise all failures are collected, and an empty
                    // array means every definition succeeded.
                    if (exceptionOnFailure)
                        throw cache;
                    caches.Add(cache);
                }
            }
            return caches.ToArray();
        }

        public override string ToString()
        {
            // Produces text of the form "(Library: folder/measurement system/language)".
            return string.Format("(Library: {0}/{1}/{2})",
                                 MainRoot.Directory.Name,
                                 MeasurementSystem, CurrentLanguageId);
        }

        private string GetRelativePath(string ProductDefinitionDirectory)
        {
            var definitionDir = new DirectoryInfo(ProductDefinitionDirectory);
            var productsDir = new DirectoryInfo(Settings.LibraryRoots.ProductsFull);
            // For example, a products folder of C:\Lib\Products and a definition folder of
            // C:\Lib\Products\Doors give "\Doors", and removing the leading separator leaves
            // "Doors".
            int indx = definitionDir.FullName.IndexOf(productsDir.FullName);
            string path = String.Empty;

            // If the products path is not found in the definition path, the empty string is
            // returned.
            if (indx >= 0)
                path = definitionDir.FullName.Remove(indx, productsDir.FullName.Length);
            if (path.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                path = path.Substring(1);

            return path;
        }

        public ProductDefinition CreateProductDefinition(string newModelName, ParameterDefinitionCollection ParameterDefinitionCollection, params IFunctionalityManager[] iFunctionalityManager)
        {
            // Always throws.
            throw new InvalidOperationException("TODO: remove this method!");
        }
    }
}
