/*
 * Holds the functionality definitions of one product definition and builds FunctionalityGroupData
 * from FGCacheParameters for the managed cache. Init, called directly or through Deserialize, sets
 * the product definition and manager, asks the manager for a builder and for the definitions, and
 * ORs their types into FunctionalityMask. CreateEmptyParameterObject needs that mask and the
 * product definition, so it is usable only after Init. CreateProductObject instantiates the
 * functionalities selected by the update mask, then runs PreBuild, the builder and PostBuild in
 * that order. IsProductCacheable decides whether a result may be cached, and CopyDataIntoClone
 * gives each cloned group its own builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using ManagedAttribute = Welnevan.ProductModeling.LegacyCMF.ManagedAttribute;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator
{
    [Managed]
    public class FunctionalityDefinitionGroup : ManagedDefinition<FGCacheParameters, FunctionalityGroupData>, 
                                                          IEnumerable<FunctionalityDefinition>
    {
        /// <summary>
        /// Kept in insertion order. Add rejects duplicates, so each definition appears once and its
        /// Group points back to this group.
        /// </summary>
        private List<FunctionalityDefinition> _functionalityDefinitions = new List<FunctionalityDefinition>();
        
        public IFunctionalityBuilder FunctionalityBuilder { get; private set; }

        public IFunctionalityManager Manager { get; internal set; }

        public FunctionalityFlags FunctionalityMask { get; private set; }

        public ProductDefinition ProductDefinition { get; private set; }

        public FunctionalityFlags[] GetFunctionalityTypesArray()
        {
            // One flag per definition, in insertion order.
            return _functionalityDefinitions.Select(s => s.Type).ToArray();
        }

        public ProductLibrary Library
        {
            get { return ProductDefinition.Library; }
        }

        public void AddRange(IEnumerable<FunctionalityDefinition> definitions)
        {
            foreach (FunctionalityDefinition d in definitions)
            {
                Add(d);
            }
        }

        internal void Add(FunctionalityDefinition functionalityDefinition)
        {
            // Contains uses the list's default equality, so adding an equal definition twice
            // throws rather than producing two instances later in CreateProductObject.
            if(_functionalityDefinitions.Contains(functionalityDefinition))
            {
                throw new Exception("FunctionalityDefinition has been already added!");
            }
            
            _functionalityDefinitions.Add(functionalityDefinition);
            // Back-reference set after insertion; Remove clears it again.
            functionalityDefinition.Group = this;
        }
            
        internal void Remove(FunctionalityDefinition functionalityDefinition)
        {
            // Throws when the definition is not in the list, leaving its Group unchanged.
            if (!_functionalityDefinitions.Remove(functionalityDefinition))
            {
                throw new Exception("No such FunctionalityDefinition!");
            }
            functionalityDefinition.Group = null;
        }

        #region IEnumerable Members

        public IEnumerator<FunctionalityDefinition> GetEnumerator()
        {
            return _functionalityDefinitions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _functionalityDefinitions.GetEnumerator();
        }

        #endregion

        public bool CheckIfFunctionalitiesAreCacheable(FunctionalityFlags mask)
        {
            foreach (var functionality in _functionalityDefinitions)
            {
                // A definition counts as selected when all of its Type bits are in mask. Example:
                // Type A|B is selected by mask A|B|C but not by mask A, and in the latter case its
                // cacheability is ignored. An empty list, or no selected definitions, returns
                // true.
                if((functionality.Type & mask) == functionality.Type &&
                    !functionality.IsFunctionalityCacheable)
                {
                    return false;
                }
            }

            return true;
        }

        protected override FunctionalityGroupData CreateProductObject(FGCacheParameters parameters, ICreationContext creationContext)
        {
            FunctionalityGroupInstance fs;
            // The cast throws InvalidCastException when the creation context is not a
            // ProductTreeUpdateContext.
            ProductTreeUpdateContext context = (ProductTreeUpdateContext) creationContext;

            // Product is left null on groups built here.
            fs = new FunctionalityGroupInstance(this, null);
            foreach (FunctionalityDefinition functionality in _functionalityDefinitions)
            {
                // HasFlag is true when all bits of the definition type are set in the update mask,
                // so only requested functionalities get instances.
                if(context.UpdateMask.HasFlag(functionality.Type)) 
                {
                    var funcInstance = functionality.CreateFunctionalityInstance(fs);
                    fs.Add(funcInstance); 
                }
            }

            // Every created instance gets PreBuild, then the builder fills the group from the
            // cached parameters, then every instance gets PostBuild.
            fs.PreBuild();
            FunctionalityBuilder.Build(fs, parameters.Parameters, context);
            fs.PostBuild();

            // The data keeps the same parameter collection the builder worked on, so it holds the
            // state after building.
            return new FunctionalityGroupData(fs, parameters.Parameters);
        }

        /// <summary>
        /// Retrieves wheter this product is cacheable or not.
        /// Returns false if any of the functionalities are not cacheable
        /// or the product tree contains user gui changed subproducts.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="creationContext"></param>
        /// <returns></returns>
        protected override bool IsProductCacheable(FGCacheParameters parameters, ICreationContext creationContext)
        {
            IHasProductTreeUpdateContext context = (IHasProductTreeUpdateContext) creationContext;

            FunctionalityFlags funcMask = context.TreeUpdateContext.UpdateMask;
            ProductInstance product = context.TreeUpdateContext.ProductContext.Product;
            bool leaf = context.TreeUpdateContext.ProductContext.Product.Definition.DefinesNoChildProducts;
             
            // Cacheable only when every selected functionality is cacheable and, in addition,
            // either the product defines no child products, no subproduct in its tree has a user
            // GUI change, or the tree context forces internal caching.
            return CheckIfFunctionalitiesAreCacheable(funcMask) &&
                   (product.Definition.DefinesNoChildProducts || !product.CheckIfTreeContainsUserGUIChangedSubproduct() || context.TreeUpdateContext.ForceInternalProductCaching);

        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            // Groups are read from XML but never written.
            throw new NotSupportedException();
        }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            // args must carry the manager at index 0 and the product definition at index 1; the
            // element's text becomes the builder source.
            Manager = (IFunctionalityManager)args[0];
            ProductDefinition = (ProductDefinition)args[1];
            Init(ProductDefinition, Manager, xml.Value);
        }

        internal void Init(ProductDefinition productDefinition, IFunctionalityManager mgr, object source = null)
        {
            ProductDefinition = productDefinition;
            Manager = mgr;
            // The builder is created and initialised before the definitions are added.
            // FunctionalityMask is computed last from those definitions and stays None when there
            // are none.
            FunctionalityBuilder = Manager.CreateFunctionalityBuilder(Library, source);
            FunctionalityBuilder.Init(this);
            // Definitions are appended to the existing list, so if the manager returns one already
            // present, Add throws.
            AddRange(Manager.CreateFunctionalityDefinitions(Library));

            // Example: definitions of types A and B give A|B.
            FunctionalityMask = _functionalityDefinitions.Aggregate(FunctionalityFlags.None, (ff, fs) => ff | fs.Type);
        }

        protected override FGCacheParameters CreateEmptyParameterObject()
        {
            // A fresh parameter collection over the product definition's parameter definitions,
            // paired with the full mask.
            ParameterInstanceCollection pic = new ParameterInstanceCollection(ProductDefinition.ParameterDefinitions);
            return new FGCacheParameters(this, FunctionalityMask, pic);
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            // The clone is shallow. Everthing needed to construct a functionality group is a
            // functionality builder instance, a collection of functionality definitions and a
            // product definition. The latter two do not change across a product definition's
            // lifetime. The builder however may change. Also it must be unique for each group.
            // Thus, we just create a new instance from the old one.
            FunctionalityDefinitionGroup clonedDef = (FunctionalityDefinitionGroup) clone;
            // Only a script builder is recreated from its script code. For any other builder type
            // the clone keeps the FunctionalityBuilder it already holds. Init runs on the clone's
            // builder in either case, before definitions, manager and product definition are
            // copied onto the clone.
            ScriptFunctionalityBuilder builder = FunctionalityBuilder as ScriptFunctionalityBuilder;
            if (builder != null)
            {
                // Uses this group's Manager and library, because the clone's are assigned further
                // down.
                clonedDef.FunctionalityBuilder = Manager.CreateFunctionalityBuilder(ProductDefinition.Library, 
                                                                                      builder.ScriptCode);
            }
            clonedDef.FunctionalityBuilder.Init(clonedDef);

            foreach (FunctionalityDefinition def in _functionalityDefinitions)
            {
                // Duplicated definitions go through Add, so each one's Group is set to the clone.
                clonedDef.Add(ctx.Duplicate(def));
            }

            clonedDef.Manager = ctx.Duplicate(Manager);
            clonedDef.FunctionalityMask = FunctionalityMask;
            clonedDef.ProductDefinition = ctx.Duplicate(ProductDefinition);
        }
    }

    /// <summary>
    /// Exception thrown when cache of lowest level product caching fails.
    /// Should not happen.
    /// </summary>
    public class ProductCachingFailedException : Exception
    {

        public ProductDefinition Defintion { get; private set; }

        public ProductCachingFailedException(ProductDefinition definition, Exception innerException) : 
            base(string.Format("Caching default product instance for ProductDefinition {0} failed!", definition), innerException)
        {
            Defintion = definition;
        }
    }
}
