using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.RubyScripting;
using Welnevan.ProductConfigurator.Exceptions;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Utils;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductConfigurator.SerializationProxies;

namespace Welnevan.ProductConfigurator
{
    /// <summary>
    /// Represents an instance of a product definition.
    /// Provides access to the instanced functionilities.
    /// Makes the product instance store the Product's parameters (instance
    /// of @features class) making it serializable.
    /// 
    ///     <example>
    ///         <code>
    ///             
    ///             var productInstance = somelibrary.CreateInstance(definition, false);
    ///             
    ///             foreach (var fungroup in productInstance.FunctionalityGroups)
    ///             {
    ///                 foreach (var subproduct in fungroup.ChildProducts)
    ///                 {
    ///                     // iterating through all instances !
    ///                 }
    ///             }
    ///         </code>
    ///     </example>
    /// </summary>
    public class ProductInstance : IDuplicatable
    {
        public int Id { get; private set; }

        /// <summary>
        /// Gets the name of this instance, might be null.
        /// </summary>
        public string InstanceName { get; private set; }

        /// <summary>
        /// Gets the attributes of this product instance.
        /// see ProductAttributes.cs
        /// </summary>
        public ProductAttributes Attributes { get; set; }

        /// <summary>
        /// Gets the product definition this product instance is based on.
        /// </summary>
        public ProductDefinition Definition { get; private set; }

        /// <summary>
        /// Gets the library this product instance belongs to.
        /// </summary>
        public ProductLibrary Library { get { return Definition.Library; } }

        /// <summary>
        /// Gets the functionality group this product instance belongs to.
        /// </summary>
        public FunctionalityGroupInstance ParentGroup { get; internal set; }
        
        /// <summary>
        /// Gets the parameters of this product instance.
        /// </summary>
        public ParameterInstanceCollection Parameters { get; private set; }

        /// <summary>
        /// Gets or sets this instance's custom tag.
        /// you can store your stuff and communicate within this machine.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// check if this instance has all the attributes in parameter.
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public bool CheckAttribute(ProductAttributes attribute)
        {
            // Attributes is a flags value: this is true only when every bit in the argument is
            // set, and always true for an argument with no bits set.
            return Attributes.HasFlag(attribute);
        }


        private List<FunctionalityGroupInstance> _funcGroups = new List<FunctionalityGroupInstance>();

        internal ProductInstance(ProductDefinition definition, ParameterInstanceCollection parameters, string instanceName = null, ProductAttributes instanceAttributes = ProductAttributes.All)
        {
            Definition = definition;
            Parameters = parameters;
            InstanceName = instanceName;
            // Every instance, including clones and restored ones, gets a fresh Id, so Ids are not
            // carried over through duplication or saved forms.
            Id = IdGenerator.GenerateId();
            Attributes = instanceAttributes;
        }

        public ProductInstance(ProductDefinition definition, ProductProxy proxy)
        {
            Definition = definition;
            if (Definition == null)
            {
                throw new Exception("Product doesn't belong to the library !");
            }

            Attributes = proxy.Attributes;

            Parameters = new ParameterInstanceCollection(Definition.ParameterDefinitions, proxy.ParameterInstanceCollection);

            InstanceName = proxy.InstanceName;

            Id = IdGenerator.GenerateId();

            // Each saved group is matched to a definition group by mask; saved groups with no
            // matching definition are dropped, and definition groups absent from the proxy are
            // only created by the next Update.
            foreach (var funcGroupContainer in proxy.FunctionalityGroups)
            {
                foreach (var funcDef in Definition.FunctionalityDefinitionGroups)
                {
                    // if proxy contains a functionality group this product doesn't define
                    // ignore it
                    if (funcGroupContainer.Mask == funcDef.FunctionalityMask)
                    {
                        var funcGroup = new FunctionalityGroupInstance(funcDef, this, funcGroupContainer);
                        _funcGroups.Add(funcGroup);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the group of functionalities this product instance provides.
        /// </summary>
        public IEnumerable<FunctionalityGroupInstance> FunctionalityGroups
        {
            get { return _funcGroups; }
        }

        /// <summary>
        /// Gets the children products instances this product instance includes.
        /// </summary>
        public IEnumerable<ProductInstance> Children
        {
            get
            {
                foreach (var funcGroup in _funcGroups)
                {
                    foreach (var childProduct in funcGroup.ChildProducts)
                    {
                        yield return childProduct;
                    }
                }
            }
        }

        public ProductInstance FindChild(string instanceName)
        {
            // Returns the first direct child whose name matches, searching group by group; a null
            // name matches an unnamed child, and grandchildren are not searched.
            return Children.FirstOrDefault(
                child => child.InstanceName == instanceName
                );
        }

        /// <summary>
        /// Gets all functionalities instances this product instance provides.
        /// </summary>
        public IEnumerable<FunctionalityInstance> Functionalities
        {
            get
            {
                foreach (var funcGroup in _funcGroups)
                {
                    foreach (var functionality in funcGroup)
                    {
                        yield return functionality;
                    }
                }
            }
        }

        /// <summary>
        /// searches for a functionality instance inside this product and its actual functionality groups.
        /// an expeption will be thrown if nothing is found.
        /// </summary>
        /// <param name="type">the type, or mask of type of the functionality we are looking for.</param>
        /// <returns>the functionality instance found in our groups</returns>
        public FunctionalityInstance GetFunctionality(FunctionalityFlags type)
        {
            // First throws InvalidOperationException when nothing has exactly this type; a
            // combined mask matches only a functionality whose type equals the whole mask.
            return Functionalities.First(f => f.Type == type);
        }

        /// <summary>
        /// searches for a functionality instance inside this product and its actual functionality groups.
        /// the method will return null if theres no such functionality instance in our groups.
        /// </summary>
        /// <param name="type">the type, or mask of type of the functionality we are looking for.</param>
        /// <returns>the functionality instance found in our groups</returns>
        public FunctionalityInstance TryGetFunctionality(FunctionalityFlags type)
        {
            return Functionalities.FirstOrDefault(f => f.Type == type);
        }

        /// <summary>
        /// Updates this product instance. driving it to update all it its functionality groups,
        /// and therefrom all our functionality groups to update their components (and children products).
        /// i will also prevent the child instances from updating unchanged computations.
        /// this method will update all functionality groups with all the functionalities plugged into them.
        /// cache is used at all levels.
        /// </summary>
        /// <param name="updateOptions"></param>
        public void Update(UpdateOptions updateOptions)
        {
            // The context is disposed whether the update succeeds or fails; compilation errors are
            // rewrapped with this definition for the caller.
            try
            {
                using (var context = new ProductTreeUpdateContext(Library, updateOptions))
                {
                    context.UpdateRoot = this;
                    Update(context);
                }
            }
            catch (CompilationErrorException e)
            {
                throw new ProductUpdateException(Definition, e);
            }
        }

        public event Action<ProductInstance> Updated;

        /// <summary>
        /// PushProduct and PopProduct must stay paired around the group loop; an exception thrown
        /// inside the loop skips the pop and leaves this product on the context stack.
        /// </summary>
        internal void Update(ProductTreeUpdateContext updateContext)
        {
            // update the product tree while pushing in the stack new functionality flags
            updateContext.PushProduct(this);

            // Iterate through the functionality groups the root product definition demands
            foreach (FunctionalityDefinitionGroup defGroup in this.Definition.FunctionalityDefinitionGroups)
            {
                // Get the present FuncGroup Instance, or create it
                var instanceFuncGroup = _funcGroups.FirstOrDefault(fg => fg.DefinitionGroup == defGroup);

                // A group the definition demands but this instance lacks, such as one dropped from
                // a saved proxy, is created empty here so the merge below can find it.
                if (instanceFuncGroup == null)
                {
                    instanceFuncGroup = new FunctionalityGroupInstance(defGroup, this);
                    _funcGroups.Add(instanceFuncGroup);
                }

                // do we have something to update ? do the UpdateOptions demand an update for this group ?
                var mask = instanceFuncGroup.DefinitionGroup.FunctionalityMask & updateContext.UpdateMask;

                // Yes !
                if (mask != FunctionalityFlags.None)
                {
                    // Parameters are duplicated into the cache key so later edits to this instance
                    // cannot change a key already stored by the provider.
                    var cacheParams = new FGCacheParameters(
                        defGroup, 
                        mask, 
                        DuplicationContext.DuplicateSingle(Parameters, null));

                    // checking if we are cacheable
                    bool cacheable =
                        defGroup.CheckIfFunctionalitiesAreCacheable(mask) &&
                        
                        // We check also whether an embedded product has been changed by the user,
                        // if so, we need to force caching to "true" to store at least its replacement id.
                        // caching also subproducts is mandatory for producing IDs storable in later snapshots.

                        (Definition.DefinesNoChildProducts ||
                            !instanceFuncGroup.CheckIfTreeContainsUserGUIChangedSubproduct() ||
                            updateContext.ForceInternalProductCaching);

                    // The provider either returns stored data for an equal key or computes it
                    // within this context; the code here handles both cases the same way.
                    var funcGroupData =
                        updateContext.Provider.GetObject<FunctionalityGroupData>(cacheParams, updateContext);

                    MergeFunctionalityGroups(funcGroupData, updateContext);
                }
            }

            // ok our functionality groups are up to date, time to pop our stack !!
            updateContext.PopProduct();

            // Listeners are notified only after every group has been merged and the stack popped,
            // so handlers see a fully updated instance.
            Parameters.NotifyUpdated();

            if (Updated != null)
                Updated(this);
        }


        private void MergeFunctionalityGroups(FunctionalityGroupData data, ProductTreeUpdateContext ctx)
        {
            var resultGroup = data.FunctionalityGroup;
            var resultParams = data.ParametersAfterExecution;
            // First throws when no group matches, so the null check below never sees null; a
            // result whose definition group is not already in _funcGroups fails here instead of
            // being skipped.
            var secondfunGroup = _funcGroups.First(fg => fg.DefinitionGroup == resultGroup.DefinitionGroup);
            var firstParams = Parameters;

            // Parameters are refreshed from the cached or computed result before the group merge,
            // so group code that runs during the merge sees the post-execution values.
            firstParams.UpdateValuesFrom(resultParams, false);

            if (secondfunGroup != null)
            {
                secondfunGroup.MergeAndDropUnpersisted(ctx, resultGroup);
                secondfunGroup.NotifyCompleted(ctx);
            }
        }


        internal bool CheckIfTreeContainsUserGUIChangedSubproduct()
        {
            foreach (var g in _funcGroups)
            {
                if (g.CheckIfTreeContainsUserGUIChangedSubproduct())
                    return true;
            }
            return false;
        }

        internal void CollectSubproducts(IList<ProductInstance> productList)
        {
            foreach (var fg in _funcGroups)
            {
                fg.CollectSubproducts(productList);
            }
        }

        public IEnumerable<ProductInstance> EnumerateSubproducts(bool includeThis = false)
        {
            var plist = new List<ProductInstance>();
            // With includeThis the list starts with this instance, followed by the subproducts in
            // group order.
            if (includeThis)
                plist.Add(this);
            CollectSubproducts(plist);
            return plist;
        }

        internal FunctionalityFlags LivingFlags
        {
            get
            {
                // ORs every functionality type together, starting from None; with no
                // functionalities the result is None.
                return Functionalities.Aggregate(
                    FunctionalityFlags.None, (flag, fun) => fun.Type | flag
                    );
            }
        }

        public ProductInstance Clone()
        {
            // The update options are taken from the union of the types of all live
            // functionalities, so every group that currently holds functionalities is treated as
            // relevant when duplicating.
            var option = (UpdateOptions)LivingFlags;
            var ctx = new ProductTreeUpdateContext(Library, option);
            var dupCtx = new DuplicationContext(Library, null, ctx);
            return (ProductInstance)Duplicate(dupCtx);
        }

        public object Duplicate(DuplicationContext context)
        {
            var ctx = ((IHasProductTreeUpdateContext)context.CreationContext).TreeUpdateContext;

            var paramInstCol = context.Duplicate(Parameters);
            var clone = new ProductInstance(Definition, paramInstCol, InstanceName, Attributes);
            // The clone is registered before its groups are duplicated, so duplicated children
            // that refer back to this product can resolve to the clone rather than to the source.
            context.StoreClone(this, clone);

            foreach (var fg in _funcGroups)
            {
                // Only groups whose functionalities are cacheable under the context's update mask
                // are copied, so a clone can have fewer groups than the source until it is
                // updated.
                if (fg.DefinitionGroup.CheckIfFunctionalitiesAreCacheable(ctx.UpdateMask))
                {
                    var duplicatedGroup = context.Duplicate(fg);
                    // The duplicated group is re-pointed at the clone so RootProduct and parent
                    // lookups from the copy stay inside the copied tree.
                    duplicatedGroup.Product = clone;
                    clone._funcGroups.Add(duplicatedGroup);
                }
            }

            clone.Tag = context.Duplicate(Tag);

            return clone;
        }

        public void PrintAllParameters()
        {
            PrintAllParameters(DbgPrint);
        }

        static void DbgPrint(string str)
        {
        }

        public void PrintAllParameters(Action<string> printAction, int indentation = 0)
        {
            var stb = new StringBuilder();

            // One tab per nesting level, so each child prints one level deeper than its parent.
            for (int i = 0; i < indentation; i++)
            {
                stb.Append('\t');
            }

            stb.Append(Parameters.ToString());
            printAction(stb.ToString());
            foreach (var child in Children)
            {
                child.PrintAllParameters(printAction, indentation + 1);
            }
        }

        public ProductInstance RootProduct
        {
            get
            {
                var product = this;
                // Walks up through parent groups until it reaches an instance with no parent; an
                // instance with no parent group is its own root.
                while (product.ParentGroup != null)
                    product = product.ParentGroup.Product;
                return product;
            }
        }

        public override string ToString()
        {
            return string.Format("(Instance of {0})", Definition.Name);
        }
    }
}
