/*
 * Holds, for one product instance, the functionality instances built from a definition group,
 * together with the child product instances beneath it. Children are attached through
 * AddChildProduct, which sets their ParentGroup. The tree walks recurse by calling the same-named
 * methods on each child ProductInstance. Duplication and NotifyCompleted act only on
 * functionalities whose type is set in the tree update context's mask. MergeAndDropUnpersisted
 * replaces same-typed functionalities with those of another group and can take over its children.
 * PreBuild and PostBuild are forwarded to every functionality, bracketing the builder run in
 * FunctionalityDefinitionGroup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductConfigurator.SerializationProxies;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using System.Text;

namespace Welnevan.ProductConfigurator
{
    /// <summary>
    /// A functionality group (i.e. all functionality instances of a building of a definition group) for a product instance.
    /// </summary>
    public class FunctionalityGroupInstance : IEnumerable<FunctionalityInstance>, IDuplicatable
    {
        /// <summary>
        /// Keeps insertion order, which ChildProducts, FindProduct and the tree walks see directly.
        /// </summary>
        private List<ProductInstance> _childProducts = new List<ProductInstance>();

        private List<FunctionalityInstance> _functionalities = new List<FunctionalityInstance>();
       
        public FunctionalityDefinitionGroup DefinitionGroup { get; private set; }

        /// <summary>
        /// Null for groups created by FunctionalityDefinitionGroup.CreateProductObject.
        /// FunctionalityInstance.Product reads through this property.
        /// </summary>
        public ProductInstance Product { get; internal set; }

        public FunctionalityGroupInstance(FunctionalityDefinitionGroup definitionGroup, ProductInstance product)
        {
            DefinitionGroup = definitionGroup;
            Product = product;
        }

        internal FunctionalityGroupInstance(FunctionalityDefinitionGroup definitionGroup, ProductInstance product, FunctionalityGroupProxy proxy) :
            this(definitionGroup, product)
        {
            
            // Build product...
            foreach (ProductProxy p in proxy.Children)
            {
                // Each child proxy is resolved by name in the parent product's library, so product
                // must not be null on this path.
                ProductInstance childPI = new ProductInstance(product.Definition.Library.GetProductDefinition(p.Name), p);
                AddChildProduct(childPI);
            }
        }

        internal void CollectSubproducts(IList<ProductInstance> productList) 
        {
            // Pre-order depth-first walk: a child is listed before its own subproducts. Example:
            // children A (with subproduct A1) and B give A, A1, B.
            foreach (ProductInstance pi in _childProducts)
            {
                productList.Add(pi);
                pi.CollectSubproducts(productList);
            }
        }

        internal bool CheckIfTreeContainsUserGUIChangedSubproduct()
        {
            foreach (ProductInstance p in _childProducts)
            {
                // Stops at the first child whose own parameters or subtree report a user GUI
                // change. With no children it returns false.
                if (p.Parameters.CheckIfContainsUserGUIChange() || p.CheckIfTreeContainsUserGUIChangedSubproduct())
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerable<ProductInstance> ChildProducts 
        {
            get { return _childProducts; }
        }

        public int ChildProductCount
        {
            get { return _childProducts.Count; }
        }

        public int FunctionalityCount
        {
            get { return _functionalities.Count; }
        }

        internal void Add(FunctionalityInstance functionality)
        {
            _functionalities.Add(functionality);
        }

        public FunctionalityInstance GetFunctionality(FunctionalityFlags type)
        {
            // Matches the type exactly, so a combined flag does not match a single-type
            // functionality. Returns null when nothing matches, and the first added instance when
            // several do.
            return _functionalities.FirstOrDefault(f => f.Type == type);
        }

        #region IEnumerable Members

        public IEnumerator<FunctionalityInstance> GetEnumerator()
        {
            return _functionalities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _functionalities.GetEnumerator();
        }

        #endregion

        #region IDuplicatable Members

        /// <summary>
        /// Duplicates a product instance with all functionalities and selected productlists.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        object IDuplicatable.Duplicate(DuplicationContext context)
        {
            // Without a tree update context there is no mask to filter by, so duplication is
            // refused.
            IHasProductTreeUpdateContext treeCtx = context.CreationContext as IHasProductTreeUpdateContext;
            if(treeCtx == null)
            {
                throw new InvalidOperationException("FunctionalityGroup.Duplicate(): no ProductTreeUpdateContext found!");
            }

            FunctionalityFlags funcToClone = treeCtx.TreeUpdateContext.UpdateMask;
            // The product is duplicated through the context, and the clone is stored in the
            // context before the children and functionalities are duplicated.
            FunctionalityGroupInstance clone = new FunctionalityGroupInstance(DefinitionGroup, context.Duplicate(Product)); 
            context.StoreClone(this, clone);
            
            // clone product list...
            foreach (var childProduct in _childProducts)
            {
                // Every child is copied, whatever the mask.
                ProductInstance cloneProduct = context.Duplicate(childProduct);
                clone.AddChildProduct(cloneProduct);
            }
            
            // clone functionalities ...
            foreach (var functionality in _functionalities.Where(f => funcToClone.HasFlag(f.Type)))
            {
                // Only functionalities whose type is in the update mask get here; the others are
                // left out of the clone. FunctionalityInstance.Duplicate throws unless a subclass
                // overrides it.
                FunctionalityInstance cloneFunc = context.Duplicate(functionality);
                clone.Add(cloneFunc);
            }

            return clone;
        }

        #endregion

        internal void NotifyCompleted(ProductTreeUpdateContext context)
        {
            foreach (FunctionalityInstance fi in _functionalities)
            {
                // Same mask filter as in duplication; each matching functionality receives the
                // per-type context from the tree context.
                if (context.UpdateMask.HasFlag(fi.Type))
                {
                    FunctionalityUpdateContext updateContext = context.GetFunctionalityUpdateContext(fi.Type);
                    fi.OnCompleted(updateContext);
                }
            }
        }

        internal void AddChildProduct(ProductInstance product)
        {
            _childProducts.Add(product);
            // Sets the child's back-reference to this group.
            product.ParentGroup = this;
        }

        internal void RemoveChildProduct(ProductInstance product)
        {
            // Removes the first matching entry and does nothing if the product is absent.
            _childProducts.Remove(product);
        }

        internal void NotifyAddingChildProduct(string instanceName)
        {
            foreach (FunctionalityInstance fi in _functionalities)
            {
                fi.OnAddingChildProduct(instanceName);
            }
        }

        /// <summary>
        /// Merges the functionalities of given functionality group into this one but
        /// drops all functionalities that are not persisted in this one.
        /// </summary>
        /// <param name="updateContext">The update context.</param>
        /// <param name="other">The other group.</param>
        internal void MergeAndDropUnpersisted(ProductTreeUpdateContext updateContext, FunctionalityGroupInstance other)
        {
            // Both groups must share the same definition group; otherwise the merge throws.
            if (DefinitionGroup != other.DefinitionGroup)
            {
                throw new Exception("Don't do that!");
            }

            foreach (FunctionalityInstance otherFunc in other)
            {
                // For each incoming functionality, any existing one of the same type is destroyed
                // and removed, the incoming one is appended and re-parented, and it is then merged
                // with the old one. Types present only here stay, and types present only in other
                // are simply added.
                FunctionalityInstance funcToOverride = _functionalities.FirstOrDefault(f => f.Type == otherFunc.Type);
                if (funcToOverride != null)
                {
                    FunctionalityUpdateContext dummyCtx = updateContext.GetFunctionalityUpdateContext(funcToOverride.Type);
                    funcToOverride.Destroy(dummyCtx);
                    _functionalities.Remove(funcToOverride);
                }

                _functionalities.Add(otherFunc);
                otherFunc.Group = this;

                if (funcToOverride != null)
                {
                    // Runs after Destroy, with the old instance already removed from the list.
                    otherFunc.MergeWithOld(updateContext.GetFunctionalityUpdateContext(funcToOverride.Type), funcToOverride);
                }
            }

            // Rebuild product tree if we should do it.
            if (updateContext.RebuildProductTree)
            {
                // Children are replaced by other's only when the context asks for a rebuild, and
                // AddChildProduct re-parents each one to this group. Otherwise the current
                // children stay.
                _childProducts.Clear();
                foreach (var childProduct in other.ChildProducts)
                {
                    AddChildProduct(childProduct);
                }
            }
        }

        public ProductInstance FindProduct(string instanceName)
        {
            // First throws InvalidOperationException when no child has this instance name.
            return _childProducts.First(p => p.InstanceName == instanceName);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Joins the functionality types with '|'. Example: types A and B give "A|B", and an
            // empty group gives an empty string.
            for (int i = 0; i < _functionalities.Count; ++i)
            {
                sb.Append(_functionalities[i].Type);
                if (i < _functionalities.Count-1) {
                    sb.Append('|');
                }
            }
            return string.Format("(FG, product:{0}, fmask:{1})", DefinitionGroup.ProductDefinition.Name, sb);
        }

        public void PreBuild()
        {
            foreach (FunctionalityInstance fi in _functionalities)
            {
                fi.PreBuild();
            }
        }

        public void PostBuild()
        {
            foreach (FunctionalityInstance fi in _functionalities)
            {
                fi.PostBuild();
            }
        }
    }

}
