/*
 * Sets up a ProductLibrary over the application's Content folder and narrows what it loads. The
 * constructor runs CreateLibrary and then Init. CreateLibrary builds the library with scripted
 * modeling and GUI managers, and adds a wireframe manager when a factory is given. It then
 * registers report scripting, image, infill, content and profile-group definitions. Next it reads
 * Content.xml and installs filters that limit profile groups, profiles, icons and products to the
 * listed entries. Init must come after CreateLibrary; it closes registrations and initializes the
 * profile groups, and it runs only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling;
using System.IO;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductConfigurator;
using System.Windows.Forms;
using Welnevan.Wireframe.Scripting;
using Welnevan.ProductConfigurator.Assembling;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.Data;
using Welnevan.ProductConfigurator.Reporting;
using RenviRen.Common.Content;
using RenviRen.Common.Profiles;
using Welnevan.ProductConfigurator.CommonTypes;
using RenviRen.Common.Infills;

namespace RenviRen.Common
{
    public class CMFDatabase
    {
        /// <summary>
        /// Set by Init, so a second Init call returns without closing registrations or initializing
        /// profile groups again.
        /// </summary>
        bool _isInitialized;
        /// <summary>
        /// Parsed Content.xml. InitLoadableResources assigns it, and the four Filter methods read
        /// it, so it must be set before they run.
        /// </summary>
        ProductLibraryResourcesFromContent _resourcesToLoad;
        /// <summary>
        /// True after either constructor, since the parameterized one chains to the parameterless
        /// one.
        /// </summary>
        public bool DefaultShowOpeningLines { get; set; }
        public ProductLibrary Library { get; private set; }
        public RenviRenProfileGroupCollection ProfileGroupCollection { get; private set; }
        /// <summary>
        /// Returns null here, so LibraryRoots yields only the main root. An override that returns a
        /// root adds it as a second root.
        /// </summary>
        protected virtual LibraryRoot AppDataRoot
        {
            get
            {
                return null;
            }
        }
        private IEnumerable<LibraryRoot> LibraryRoots
        {
            get
            {
                // Looks for Content beside the executable first, then one directory up. The
                // fallback path is used without checking that it exists.
                var contentDir = Path.Combine(Application.StartupPath, "Content");
                if (!Directory.Exists(contentDir))
                    contentDir = Path.Combine(Path.Combine(Application.StartupPath, ".."), "Content");

                var mainRoot = new LibraryRoot(contentDir, "MainRoot");

                if (AppDataRoot == null)
                    return new[] { mainRoot };

                return new[] { mainRoot, AppDataRoot };
            }
        }
        /// <summary>
        /// Thirteen generic types, all closed over FrameSerie, handed to
        /// ContentDocumentDefinition.Register in CreateLibrary. An override can supply a different
        /// set.
        /// </summary>
        protected virtual Type[] ContentDocumentDefinitionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(Contents<Brand<FrameSerie>, FrameSerie>),
                    typeof(ManagedCollection<Brand<FrameSerie>>),
                    typeof(Brand<FrameSerie>),
                    typeof(FrameSeries<FrameSerie>),
                    typeof(ManagedCollection<FrameSerie>),
                    typeof(FrameSerie),
                    typeof(FrameSerieA<FrameSerie>),
                    typeof(ManagedReferenceCollection<FrameSerie>),
                    typeof(WireframeTemplates<FrameSerie>),
                    typeof(ManagedCollection<WireframeTemplateLibrary<FrameSerie>>),
                    typeof(WireframeTemplateLibrary<FrameSerie>),
                    typeof(ManagedCollection<WireframeTemplate<FrameSerie>>),
                    typeof(WireframeTemplate<FrameSerie>),
                };
            }
        }
        /// <summary>
        /// Leaves Library unset, so a subclass that calls only this constructor must call
        /// CreateLibrary and then Init itself.
        /// </summary>
        protected CMFDatabase()
        {
            DefaultShowOpeningLines = true;
        }
        protected CMFDatabase(string contentParentDirName, IWireframeModelFactory wfModelFactory = null)
            :this()
        {
            CreateLibrary(contentParentDirName, wfModelFactory);
            Init();
        }
        protected void CreateLibrary(string contentParentDirName, IWireframeModelFactory wfModelFactory)
        {
            // A null factory selects the library without a wireframe manager.
            Library = wfModelFactory != null
                ? CreateLibraryWithWireframe(wfModelFactory)
                : CreateLibraryWithoutWireframe();

            Library.XmlDatabaseExtensionHandler.RegisterScriptInterfaceExtension(new ReportScriptInterfaceExtension());
            // Registers every file under RenviRenIcons. FilterIcons later replaces these patterns
            // when Content.xml lists icons.
            ImageDocumentDefinition.CreateAndRegister(Library, Path.Combine("RenviRenIcons", "*.*"));
            InfillsDocumentDefinition.Register(Library);
            ContentDocumentDefinition.Register(Library, contentParentDirName, ContentDocumentDefinitionTypes);
            ProfileGroupCollection = new RenviRenProfileGroupCollection(Library, "ProfileGroups");
            // Registered here, before Init calls CloseRegistrations; Init afterwards calls the
            // collection's own Init.
            Library.Register(ProfileGroupCollection);
            
            // Runs after all definitions above are registered, so the filters can reach them.
            ModifyLibraryDocumentDefinitions(contentParentDirName);
        }

        void ModifyLibraryDocumentDefinitions(string contentParentDirName)
        {
            // Loaded first because every filter below reads _resourcesToLoad.
            InitLoadableResources(contentParentDirName);

            Library.ModifyDocumentDefinitions<XmlDatabase>(FilterProfileGroups);
            Library.ModifyDocumentDefinitions<XmlProfileDefinitionCollection>(FilterProfiles);
            Library.ModifyDocumentDefinitions<ImageReference>(FilterIcons);
            Library.ModifyDocumentDefinitions<ProductDefinition>(FilterProducts);
        }

        void InitLoadableResources(string contentParentDirName)
        {
            // Example: with contentParentDirName X, this tries <startup>\X\Content, then <parent
            // of startup>\X\Content, and reads Content.xml there.
            var contentDir = Path.Combine(Path.Combine(Application.StartupPath, contentParentDirName), "Content");
            if (!Directory.Exists(contentDir))
                contentDir = Path.Combine(Path.Combine(new DirectoryInfo(Application.StartupPath).Parent.FullName, contentParentDirName), "Content");

            var configFile = Path.Combine(contentDir, "Content.xml");

            _resourcesToLoad = new ProductLibraryResourcesFromContent(configFile);
        }

        void FilterProfileGroups(IDocumentDefinition docDef)
        {
            var db = docDef as XmlDbDocumentDefinition;
            if (db == null)
                return;

            // When Content.xml lists no profile groups, the definition is left as registered; the
            // other filters follow the same rule for their category.
            if (!_resourcesToLoad.HasProfileGroups)
                return;

            // Only XmlDbDocumentDefinition instances get a Filter, made of the File names of the
            // listed profile groups.
            db.Filter = _resourcesToLoad.GetProfileGroups().Select(e => e.File).ToArray();
        }

        void FilterProfiles(IDocumentDefinition docDef)
        {
            if (!_resourcesToLoad.HasProfiles)
                return;

            // One search pattern per listed profile: the entry's File combined under the Data
            // root's Profiles.xml path.
            docDef.SearchPatterns = _resourcesToLoad.GetProfiles()
                .Select(e => Path.Combine(Path.Combine(Library.Settings.LibraryRoots.Data, "Profiles.xml"), e.File)).ToArray();
        }

        void FilterIcons(IDocumentDefinition docDef)
        {
            if (!_resourcesToLoad.HasIcons)
                return;

            // One pattern per listed icon directory; for example, directory A gives
            // RenviRenIcons\A\*.*. The initializer then appends three fixed logo files, so these
            // match whatever directories are listed.
            var filter = new List<string>(_resourcesToLoad.GetIcons().Select(e => Path.Combine(Path.Combine("RenviRenIcons", e.Directory), "*.*")))
            {
                Path.Combine("RenviRenIcons", "zalderex_logo.png"),
                Path.Combine("RenviRenIcons", "ralrano_logo.png"),
                Path.Combine("RenviRenIcons", "dorretec_logo.png")
            };
            
            docDef.SearchPatterns = filter.ToArray();
        }

        void FilterProducts(IDocumentDefinition docDef)
        {
            if (!_resourcesToLoad.HasProducts)
                return;

            // Example: product directory P yields <Products root>\P\*.xml, so only XML files
            // directly in each listed directory match.
            docDef.SearchPatterns = _resourcesToLoad.GetProducts()
                .Select(p => Path.Combine(Path.Combine(Library.Settings.LibraryRoots.Products, p.Directory), "*.xml")).ToArray();
        }

        private ProductLibrary CreateLibraryWithWireframe(IWireframeModelFactory wfModelFactory)
        {
            var modelingMgr = new ReportingScriptedModelingManager();
            var guiMgr = new ScriptedGuiManager();
            var wfMgr = new ScriptedWireframeManager(wfModelFactory, new WireframeDimensionFactory());

            // Modeling, GUI and wireframe managers are passed in that order, together with one or
            // two roots from LibraryRoots.
            return new ProductLibrary(LibraryRoots, new IFunctionalityManager[] { modelingMgr, guiMgr, wfMgr });
        }

        private ProductLibrary CreateLibraryWithoutWireframe()
        {
            var modelingMgr = new ReportingScriptedModelingManager();
            var guiMgr = new ScriptedGuiManager();

            return new ProductLibrary(LibraryRoots, new IFunctionalityManager[] { modelingMgr, guiMgr });
        }
        protected void Init()
        {
            if (_isInitialized)
                return;

            _isInitialized = true;

            // Registrations are closed before the profile groups are initialized.
            Library.CloseRegistrations();
            ProfileGroupCollection.Init();
        }
    }
}
