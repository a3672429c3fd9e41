/*
 * Holds one product's parameter definitions, its functionality definition groups (one per
 * functionality manager) and its settings, and builds product instances from them. Deserialize
 * asks each library manager for its own XML element and builds a group for each one found;
 * Serialize writes the groups back in execution-priority order. Group changes made through the add
 * and remove methods also reset a lazily built, sorted array of every definition across all
 * groups. CreateProductInstance runs the product update inside a ProductTreeUpdateContext, and
 * after the first script failure it retries once in debug mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductConfigurator.Exceptions;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator
{
    [HighPriority(1)]
    [Managed]
    [IdDefinedByDocumentName]
    public class ProductDefinition : ManagedObject
    {                        
        /// <summary>
        /// Code that changes this list directly, rather than through the add or remove methods,
        /// must also reset _functionalityDefinitionsSorted, or FunctionalityDefinitions keeps
        /// returning the old definitions.
        /// </summary>
        public List<FunctionalityDefinitionGroup> _funcDefinitionGroups = new List<FunctionalityDefinitionGroup>();        
        /// <summary>
        /// Null means the cache is stale, so the next read of FunctionalityDefinitions rebuilds it.
        /// </summary>
        private FunctionalityDefinition[] _functionalityDefinitionsSorted = null;

        [Id]
        public virtual string Name { get; set; }
        public ProductLibrary Library { get; internal set; }
        public virtual ParameterDefinitionCollection ParameterDefinitions { get; set; }
        public ProductSettings Settings { get; internal set; }

        internal bool DefinesNoChildProducts
        {
            // Finds the definition whose type equals ProductTreeBuilding exactly; First throws
            // InvalidOperationException when there is none.
            get { return GetFunctionalityDefinition(FunctionalityFlags.ProductTreeBuilding).Group.FunctionalityBuilder.DefinesNoChildProducts; }
        }

        public IEnumerable<FunctionalityDefinitionGroup> FunctionalityDefinitionGroups
        {
            // Sorts by ascending priority, and OrderBy is stable, so groups with equal priority
            // keep the order in which they were added.
            get { return _funcDefinitionGroups.OrderBy(fgs => fgs.Manager.ExecutionPriority); }            
        }

        public IEnumerable<IFunctionalityManager> Managers
        {
            get {return _funcDefinitionGroups.Select(fgs => fgs.Manager);}
        }

        public IEnumerable<TypeDescriptor> KnownParameterTypes
        {
            get
            {
                // A type that several managers know appears only once.
                return _funcDefinitionGroups.SelectMany(fgs => fgs.Manager.KnownUserTypes, (fgs, pt) => pt).Distinct();
            }
        }
        
        internal IEnumerable<FunctionalityDefinition> FunctionalityDefinitions
        {
            get
            {
                if (_functionalityDefinitionsSorted == null)
                {                    
                    // Flattens every group into its definitions and sorts them with their own
                    // comparison, for example group X with [d1, d2] and group Y with [d3] become
                    // one three-element array before the sort.
                    _functionalityDefinitionsSorted = 
                         _funcDefinitionGroups.SelectMany(fsg => fsg, (fsg, f) => f).ToArray();

                    System.Array.Sort(_functionalityDefinitionsSorted);
                }

                return _functionalityDefinitionsSorted;
            }
        }

        
        internal FunctionalityDefinitionGroup AddFunctionalityDefinitionGroup(FunctionalityDefinitionGroup definitionGroup)
        {            
            _funcDefinitionGroups.Add(definitionGroup);
            _functionalityDefinitionsSorted = null;            
            return definitionGroup;
        }

        public void RemoveFunctionalityGroupDefinition(IFunctionalityManager managerForDef)
        {            
            // First throws InvalidOperationException if no group belongs to that manager.
            var fgsDelete = _funcDefinitionGroups.First( fgs => fgs.Manager == managerForDef );
            RemoveFunctionalityGroupDefinition (fgsDelete);
        }

        /// <summary>
        /// The sorted cache is reset here, so FunctionalityDefinitions no longer lists the
        /// removed group's definitions.
        /// </summary>
        public void RemoveFunctionalityGroupDefinition(FunctionalityDefinitionGroup definitionGroup)
        {
            _funcDefinitionGroups.Remove(definitionGroup);
            _functionalityDefinitionsSorted = null;
        }

        public ProductInstance CreateProductInstance(UpdateOptions updateMask)
        {        
            return CreateProductInstance( new ParameterInstanceCollection( ParameterDefinitions ), updateMask );
        }

        public ProductInstance CreateProductInstance( ParameterInstanceCollection parameters, UpdateOptions creationOptions)
        {
            // Caching is always forced on top of the caller's options, and the context is disposed
            // once the tree has been built.
            using ( var updateContext = new ProductTreeUpdateContext(Library, creationOptions | UpdateOptions.ForceInternalProductCaching) )
            {
                return CreateProductInstance(null, parameters, updateContext);
            }
        }

        /// <summary>
        /// When parentGroup is null, the new product becomes the root of the update context;
        /// otherwise it is attached to the parent before it is updated.
        /// </summary>
        internal ProductInstance CreateProductInstance(FunctionalityGroupInstance parentGroup, ParameterInstanceCollection parameters, ProductTreeUpdateContext updateContext, string instanceName = null)
        {                        
            var product = new ProductInstance(this, parameters, instanceName, ProductAttributes.All);

            if (parentGroup != null)
            {
                parentGroup.AddChildProduct(product);        
            }
            
            if (parentGroup == null)
            {
                updateContext.UpdateRoot = product;
            }

            try
            {                  
                product.Update(updateContext);
            }            
            catch (ScriptExecuteException executionException)
            {                
                // DebugMode stays set on the shared context, so the recursive call cannot retry
                // again: a second failure, or a failure in a context that started in debug mode,
                // is wrapped in ProductCreationException.
                if ( !updateContext.DebugMode )
                {
                    updateContext.DebugMode = true;

                    // The retry builds a new instance, which replaces the first product in the
                    // parent group and is returned in its place.
                    if (parentGroup != null)
                    {
                        parentGroup.RemoveChildProduct(product);
                    }
                    return CreateProductInstance(parentGroup, parameters, updateContext, instanceName); //retry in debug mode
                }
                else
                {                    
                    throw new ProductCreationException(product, executionException);
                }
            }

            return product;
        }

        public void Save()
        {
            throw new System.InvalidOperationException ("TODO: remove this function!");
        }

        public FunctionalityDefinitionGroup GetFunctionalityGroupDefinition(IFunctionalityManager manager)
        {
            return _funcDefinitionGroups.First(fgs => fgs.Manager == manager);
        }

        public FunctionalityDefinitionGroup GetFunctionalityGroupDefinition (FunctionalityFlags type)
        {
           // Matches on any shared flag bit, so a mask that combines several types returns the
           // group of the first definition that overlaps it; First throws if nothing overlaps.
           return _funcDefinitionGroups.SelectMany(defGroup => defGroup , (defGroup, funcDef)=> new {defGroup, funcDef})
                .Where(c => (type & c.funcDef.Type) != 0)
                .Select(c => c.funcDef).First().Group;                                    
        }

        public FunctionalityDefinition GetFunctionalityDefinition(FunctionalityFlags type)
        {
            // Unlike the group lookup above, this one needs the definition's type to equal the
            // mask exactly, so a combined mask finds nothing and First throws.
            return _funcDefinitionGroups.SelectMany(defGroup => defGroup , (defGroup, funcDef)=> new {defGroup, funcDef})
                .Where(c => c.funcDef.Type == type)
                .Select(c => c.funcDef).First();                        
        }

        public bool ContainsFunctionalityDefinition (FunctionalityFlags type)
        {
            return _funcDefinitionGroups.SelectMany(defGroup => defGroup , (defGroup, funcDef)=> new {defGroup, funcDef})
                .Where(c => c.funcDef.Type == type)
                .Select(c => c.funcDef).Any();
        }

        internal void SetDefaultSettings()
        {
            // Passing null in place of XML builds the settings from the library's default product
            // settings alone.
            Settings = new ProductSettings(Library, null, Library.Settings.DefaultProductSettings);
        }

        public override string ToString()
        {
            return string.Format("(ProductDefinition: {0})", Name);
        }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {            
            Library = (ProductLibrary)ctx.Library;
            ParameterDefinitions = ctx.Deserialize<ParameterDefinitionCollection>(xml.Element("Parameters"));

            // Managers are visited in library order, and a manager with no element in the XML adds
            // no group.
            var funcDefGroups = new List<FunctionalityDefinitionGroup>();
            
            foreach ( var mgr in Library.FunctionalityManagers )
            {                
                var fgsElement = mgr.TrySelectFGSElement(xml);
                
                if ( fgsElement != null)
                {                    
                    var funcDefGroup = ctx.Deserialize<FunctionalityDefinitionGroup>(fgsElement, mgr, this);                    
                    funcDefGroups.Add(funcDefGroup);
                }                                
            }
            
            // Groups are built in a separate list first and only then swapped in, and adding them
            // through AddFunctionalityDefinitionGroup resets the sorted cache.
            _funcDefinitionGroups.Clear();

            foreach ( var fgs in funcDefGroups)            
                AddFunctionalityDefinitionGroup(fgs);

            // Reads the settings from the same product element, using the library defaults as the
            // base.
            Settings = new ProductSettings(Library, xml, Library.Settings.DefaultProductSettings);
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {            
            var xml = new XElement ("Product");
            xml.Add(ctx.Serialize<ParameterDefinitionCollection> (ParameterDefinitions));

            // Each manager writes its own element into the product element, in execution-priority
            // order.
            foreach ( var fgs in FunctionalityDefinitionGroups)
            {                
                fgs.Manager.SerializeFGS(fgs, xml);                
            }

            Settings.Save(xml);

            return xml;
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            var productDefClone = (ProductDefinition)clone;

            // Registered before the groups are duplicated, so the context already holds this
            // definition's clone while they are copied.
            ctx.StoreClone(this, productDefClone);
                        
            productDefClone.Name = Name;

            productDefClone._funcDefinitionGroups.AddRange(FunctionalityDefinitionGroups.Select(e => ctx.Duplicate <FunctionalityDefinitionGroup> (e)));
            productDefClone.Library = Library;
            productDefClone.ParameterDefinitions = ParameterDefinitions.Clone();

            if ( Settings != null )
            {
                // The clone's settings are rebuilt from the same parent and library defaults, not
                // shared; if this definition has no settings, the clone's stay unset.
                productDefClone.Settings = new ProductSettings(Library, Settings.Parent, Library.Settings.DefaultProductSettings);    
            }            
        }

        public FunctionalityDefinitionGroup AddFunctionalityGroupDefinitionByManager(IFunctionalityManager mgr, IObjectContainer editorContainer)
        {
            // A container is required to create the group; without one an
            // InvalidOperationException is thrown.
            if (editorContainer == null)
            {
                throw new System.InvalidOperationException ("TODO: editorContanier (DocumentView) needed!");
            }
                        
            var funcDefinitionGroup = editorContainer.CreateUninitialized <FunctionalityDefinitionGroup>();
            // The new group gets a null source, so a script-based manager gives it an empty
            // script.
            funcDefinitionGroup.Init(this, mgr, null);
            AddFunctionalityDefinitionGroup(funcDefinitionGroup);

            return funcDefinitionGroup;
        }
    }
}
