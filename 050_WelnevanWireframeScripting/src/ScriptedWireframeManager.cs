/*
 * Registers wireframe and product-tree-building scripting with the functionality framework. It
 * names the script interfaces and user types that scripts may use, the XML element that holds the
 * script, and the two definitions it creates. Each WireframeFunctionality later reads
 * WireframeModelFactory from this manager, and DimensionFactory through IDefinesDimensionFactory,
 * so both must be set before instances are built.
 */
using System.Collections.Generic;
using Welnevan.ProductConfigurator;
using Welnevan.ProductConfigurator.ProductTreeBuilding;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.Typing;
using ProfileType = Welnevan.ProductConfigurator.CommonTypes.ProfileType;
using PathType = Welnevan.ProductConfigurator.CommonTypes.PathType;

namespace Welnevan.Wireframe.Scripting
{
    public class ScriptedWireframeManager : ScriptFunctionalityManagerBase, IWireframeFunctionalityManager, IDefinesDimensionFactory
    {
        public IWireframeModelFactory WireframeModelFactory { get; }

        /// <summary>
        /// This array is shared by all managers and is returned unchanged by KnownScriptInterfaces.
        /// </summary>
        private static readonly System.Type[] _scriptInterfaces = new System.Type[]
        { 
            typeof(ProductTreeBuilderInterface),
            typeof(WireframeScriptInterface),
        };

        public IDimensionFactory DimensionFactory { get; }

        /// <summary>
        /// Uses the default factory with no view filter and leaves DimensionFactory null, so the
        /// scene builders get no dimension factory.
        /// </summary>
        public ScriptedWireframeManager(IViewContext viewContext = null)
            : this (new DefaultWireframeModelFactory(viewContext))
        { }

        public ScriptedWireframeManager(IWireframeModelFactory wireframeModelFactory, IDimensionFactory dimensionFactory = null)
        {
            WireframeModelFactory = wireframeModelFactory;
            DimensionFactory = dimensionFactory;
        }

        public override int ExecutionPriority { get { return 1; } }

        public override int LoadingPriority { get { return 3; } }

        public override IEnumerable<System.Type> KnownScriptInterfaces
        {
            get { return _scriptInterfaces; }
        }

        public override FunctionalityFlags ManagedFunctionalityTypes
        {
            // Matches the two definitions that CreateFunctionalityDefinitions yields.
            get { return FunctionalityFlags.Wireframe | FunctionalityFlags.ProductTreeBuilding; }
        }

        public override IEnumerable<TypeDescriptor> KnownUserTypes
        {
            get
            {
                return new TypeDescriptor[]
                {
                    ProfileType.Instance,
                    PathType.Instance
                };
            }
        }

        /// <summary>
        /// This is an iterator: the library argument is unused, and each enumeration yields new
        /// definition objects.
        /// </summary>
        public override IEnumerable<FunctionalityDefinition> CreateFunctionalityDefinitions(ProductLibrary library)
        {
            yield return new ProductTreeBuilderDefinition();
            yield return new WireframeFunctionalityDefinition();
        }

        protected override string ScriptXmlElementName
        {
            get { return "WireframeScript"; }
        }
    }
}
