/*
 * Plugs scripted visual modeling into a product library. VisualModelDefinition creates a
 * VisualModel for each functionality group. BasicScriptedModelingManager tells the library which
 * script interfaces, user types, definitions and settings it supplies, and on registration hooks
 * up the visual-modeler managers and the library's Materials.xml. When given an app-data resource
 * folder, the manager first makes sure a Materials.xml exists there by writing out the embedded
 * default materials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;
using System.Xml.Linq;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductConfigurator.ProductTreeBuilding;
using Welnevan.ProductConfigurator.CommonTypes;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting.Typing;
using Welnevan.VisualModeler3;
using Welnevan.ImportExport.Import;
using System.Reflection;

namespace Welnevan.ProductConfigurator.VisualModel
{
    public class VisualModelDefinition : FunctionalityDefinition
    {
        public VisualModelDefinition() : base(FunctionalityFlags.VisualModel) { }

        protected override FunctionalityInstance CreateFunctionalityInstance(FunctionalityGroupInstance group)
        {
            return new VisualModel(this, group);
        }

        /// <summary>
        /// Returns false for every type, so no parameter of this definition is treated as dynamic.
        /// </summary>
        protected override bool IsDynamicParameterType(TypeDescriptor parameterType)
        {
            return false;
        }
    }

    public class BasicScriptedModelingManager : ScriptFunctionalityManagerBase, IDefinesDimensionFactory
    {
        public string AppDataRscPath { get; set; }

        public IDimensionFactory DimensionFactory { get; set; }

        /// <summary>
        /// Writes the app-data Materials.xml only when a path is given and the folder or the file
        /// is missing, so an existing file is left untouched.
        /// </summary>
        public BasicScriptedModelingManager(string appDataRscPath = null)
        {
            DimensionFactory = new PCVisualDimensionFactory();
            AppDataRscPath = appDataRscPath;
            if (!string.IsNullOrEmpty(appDataRscPath))
            {
                string appDataMaterialsPath = Path.Combine(appDataRscPath, "Materials.xml");
                if (Directory.Exists(appDataRscPath) == false || File.Exists(appDataMaterialsPath) == false)
                {
                    CreateAppDataMaterialsFile(appDataMaterialsPath);
                }
            }
        }

        /// <summary>
        /// Copies the embedded default-materials resource to path, creating its folder first. A
        /// failed save is swallowed, so construction goes on without the file.
        /// </summary>
        private void CreateAppDataMaterialsFile(string path)
        {
            XDocument doc = XDocument.Load(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Welnevan.ProductConfigurator.VisualModel.Resources.DefaultMaterials.xml"));

            if (Directory.Exists(Path.GetDirectoryName(path)) == false)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
            }

            try
            {
                doc.Save(path);
            }
            catch
            {
                // no problem, if nobody wants where he also doesn't need.
            }
        }

        public override int ExecutionPriority { get { return 1; } }
        public override int LoadingPriority { get { return 0; } }


        /// <summary>
        /// Makes both the product-tree and the scene-builder script interfaces available through
        /// KnownScriptInterfaces.
        /// </summary>
        public static readonly Type[] BasicInterfaces = new [] {
            typeof(ProductTreeBuilderInterface),
            typeof(SceneBuilderInterface),
        };
        public override IEnumerable<Type> KnownScriptInterfaces { get { return BasicInterfaces; } }

        public override FunctionalityFlags ManagedFunctionalityTypes
        {
            get
            {
                return FunctionalityFlags.ProductTree | FunctionalityFlags.VisualModel;
            }
        }

        /// <summary>
        /// Includes the material, profile and path types whose converters SceneBuilderInterface
        /// uses to turn script values into framework objects.
        /// </summary>
        public override IEnumerable<TypeDescriptor> KnownUserTypes
        {
            get
            {
                return new TypeDescriptor[]
				{
					Types.MaterialType.Instance,
					ColorType.Instance,
					ProfileType.Instance,
					PathType.Instance,
				};
            }
        }

        public override IEnumerable<FunctionalityDefinition> CreateFunctionalityDefinitions(ProductLibrary library)
        {
            return new FunctionalityDefinition[] {
				new ProductTreeBuilderDefinition(),
                new VisualModelDefinition()
			};
        }

        protected override string ScriptXmlElementName { get { return "ModelScript"; } }

        /// <summary>
        /// Only VisualModel gets settings here, read from parentXml. baseSettings is used only when
        /// it is VisualModelSettings, otherwise null is passed; other functionality types get null.
        /// </summary>
        public override FunctionalitySettings TryLoadFunctionalitySettings(ProductLibrary library, FunctionalityFlags functionalityType, FunctionalitySettings baseSettings, XContainer parentXml)
        {
            if (functionalityType == FunctionalityFlags.VisualModel)
            {
                return new Configuration.VisualModelSettings(library, parentXml, baseSettings as Configuration.VisualModelSettings);
            }
            return null;
        }

        /// <summary>
        /// Same as the loader above, but with no XML, so the settings come from baseSettings alone.
        /// </summary>
        public override FunctionalitySettings TryCreateDefaultFunctionalitySettings(ProductLibrary library, FunctionalityFlags functionalityType, FunctionalitySettings baseSettings)
        {
            if (functionalityType == FunctionalityFlags.VisualModel)
            {
                return new Configuration.VisualModelSettings(library, null, baseSettings as Configuration.VisualModelSettings);
            }
            return null;
        }

        /// <summary>
        /// Materials.xml under the library's Resources root is registered as the material document
        /// after the visual-modeler managers.
        /// </summary>
        public override void Register(ProductLibrary library)
        {
            base.Register(library);

            string defaultMaterialsPath =
                Path.Combine(library.Settings.LibraryRoots.Resources, "Materials.xml");

            library.RegisterVisualModelerManagers();
            library.RegisterVisualModelerImportManager();
            library.RegisterMaterialDocumentDefinition(defaultMaterialsPath);
        }
    }
}
