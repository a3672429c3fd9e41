/*
 * Binds a product definition, looked up by name in a product library, to a lazily built parameter
 * collection and a live product instance. The parameters come from the definition, default values
 * and any values saved before the last definition change. Once Update has hooked the parameters,
 * any change to one of them, like a call to InvalidateProduct, invalidates the
 * ProductUpdateManagerView. That view's Create and UpdateImpl call Update, which creates or
 * refreshes the product, tags it with this element and prepares every subproduct. A library must
 * be set, by the constructor or after deserialization, before ProductDefinition or Parameters is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductConfigurator;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.ProductConfigurator.VisualModel;
using Welnevan.Serialization.Attributes;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Utils;

namespace RenviRen.Common
{
    [DeserializationCallbackPriority(100)]
    public abstract class ProductElement : ProjectElement, IEquatable<ProductElement>
    {
        [Skip]
        protected ProductLibrary _library;
        [Skip]
        protected ParameterInstanceCollection _parameters;

        /// <summary>
        /// NotifyProductDefinitionChanged takes this snapshot, and it is laid over the defaults the
        /// next time Parameters is built, so values carry across a definition switch wherever the
        /// names still match.
        /// </summary>
        [Skip]
        private Dictionary<string, object> _previousParameterValues;


        /// <summary>
        /// ProductDefinition looks this name up in the library; a null, empty or whitespace name
        /// makes that property throw ApplicationException.
        /// </summary>
        protected abstract string ProductName { get; }

        
        /// <summary>
        /// Runs first in every Update, before the product is created or updated, so derived values
        /// are in place when the product reads them.
        /// </summary>
        protected abstract void UpdateSecondaryParams();


        protected virtual void OnUpdated()
        {
        }


        /// <summary>
        /// Null until the first Update, and null again after NotifyProductDefinitionChanged, which
        /// makes the next Update create a new instance.
        /// </summary>
        public ProductInstance Product { get; private set; }


        [Skip]
        public bool AutoUpdateSelectionSettings { get; set; }


        [Ref]
        protected internal Object PersistentProductOwner { get; set; }


        public ParameterDefinitionCollection ParameterDefinitions
        {
            get
            {
                return ProductDefinition.ParameterDefinitions;
            }
        }


        public ParameterInstanceCollection Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    _parameters = new ParameterInstanceCollection(ParameterDefinitions);

                    var dParams = GetDefaultParameterValues();
                    // Saved values win: defaults {Width=100, Depth=50} with saved {Width=120,
                    // Color=3} give {Width=120, Depth=50, Color=3}.
                    KeepPreviousParameters(dParams);

                    // Drops names the current definition lacks, so Color above is removed if the
                    // new definition has no such parameter; ToArray copies the keys first because
                    // the dictionary is changed inside the loop.
                    foreach (var pDef in dParams.Keys.Where(n => !ParameterDefinitions.Any(ps => ps.ParameterName == n)).ToArray())
                        dParams.Remove(pDef);

                    _parameters.SetValues(dParams, ValueChangeType.Structural);
                    
                    _parameters.NotifyUpdated();

                    // A new collection no longer matches any existing product, so the
                    // update-manager view is marked for refresh.
                    InvalidateProduct();
                }

                return _parameters;
            }
        }


        void KeepPreviousParameters(IDictionary<string, object> vals)
        {
            if (_previousParameterValues != null)
            {
                foreach (var kv in _previousParameterValues)
                    vals[kv.Key] = kv.Value;
            }
        }


        void PrepareParameters(ParameterInstanceCollection parameters)
        {
            foreach (var param in parameters)
            {
                // Removing before adding keeps repeated preparation on each update from stacking
                // subscriptions.
                param.Changed -= HandleParameterChanged;
                param.Changed += HandleParameterChanged;
            }
        }


        void HandleParameterChanged(ParameterInstance parameter, ParameterIndex index, object oldValue)
        {
            InvalidateViews(ProductUpdateManagerView._Type, true);
        }


        protected void NotifyProductDefinitionChanged()
        {
            if (_parameters != null)
            {
                _previousParameterValues = _parameters.ToDictionary(
                    p => p.Name,
                    p => p.Value
                    );
            }

            // Clearing both makes the next Update create a fresh instance from the new definition,
            // with a rebuilt parameter collection.
            Product = null;
            _parameters = null;

            InvalidateViews();
            if (Views == null) return;
            // Makes each ProductElementView build a new root visual for the new product instead of
            // reusing the old one.
            foreach (var view in Views)
            {
                var pev = view as ProductElementView;
                if (pev != null)
                    pev.ProductDefinitionChanged = true;
            }
        }


        public VisualObject GetRootVisual()
        {
            return VisualModel.TryGetRootVisual(Product);
        }


        public void InvalidateProduct()
        {
            InvalidateViews(ProductUpdateManagerView._Type, true);
        }


        protected virtual IDictionary<string, object> GetDefaultParameterValues()
        {
            return new Dictionary<string, object>();
        }


        public virtual UpdateOptions UpdateOptions
        {
            get
            {
                return UpdateOptions.AllowMove | UpdateOptions.AllowResize;
            }
        }


        protected ProductDefinition ProductDefinition
        {
            get
            {
                if (String.IsNullOrWhiteSpace(this.ProductName))
                    throw new ApplicationException("Product element must have definition name!");

                return _library.GetProductDefinition(this.ProductName);
            }
        }


        /// <summary>
        /// Names listed here are excluded from MainParameterNames, so they are neither copied into
        /// clones nor compared by ProductsAreEqual.
        /// </summary>
        protected virtual IEnumerable<string> SecondaryParameterNames
        {
            get { return Enumerable.Empty<string>(); }
        }


        public virtual Transform3D Transformation
        {
            get
            {
                return new IdentityTransform3D();
            }
        }


        /// <summary>
        /// Update writes this value back to Product.Attributes, so the base version reassigns the
        /// product's own attributes; overrides can supply others.
        /// </summary>
        protected virtual ProductAttributes ProductAttributes
        {
            get
            {
                return Product.Attributes;
            }
        }


        public static TProductElement TryGetProductElement<TProductElement>(ProductInstance product)
            where TProductElement : ProductElement
        {
            // Null when the Tag is not a TProductElement; Update sets the Tag to the owning
            // element.
            return product.Tag as TProductElement;
        }


        public ProductElement(IViewContext viewContext, ProductLibrary library)
            : base(viewContext)
        {
            AutoUpdateSelectionSettings = true;

            _library = library;
        }

        protected internal virtual void Update()
        {
            UpdateSecondaryParams();

            // Update product
            if (Product == null)
            {
                // Taken on the first update, or after a definition change cleared Product; reading
                // Parameters here may build the collection first.
                Product = ProductDefinition.CreateProductInstance(Parameters, this.UpdateOptions);
            }
            else
            {
                Product.Update(this.UpdateOptions);
            }

            // Repeated on every update so that subproducts which appear after an update also get
            // their handlers and appearance setting.
            PrepareProduct(Product);

            Product.Tag = this;

            Product.Attributes = this.ProductAttributes;

            OnUpdated();
        }


        /// <summary>
        /// Also subscribed to each subproduct's Updated event, so the preparation is reapplied when
        /// a subproduct updates by itself.
        /// </summary>
        void PrepareProduct(ProductInstance product)
        {
            {
                var root = VisualModel.TryGetRootVisual(product);
                if (root != null)
                {
                    foreach (var node in root.AllNodesInSubtree().Where(n => n is VisualObject))
                    {
                        ((VisualObject)node).Appearance.InheritParentGlobalModifiers = true;
                    }
                }
            }

            foreach (var p in EnumerateSubproducts(product))
            {
                p.Updated -= PrepareProduct;
                p.Updated += PrepareProduct;

                PrepareParameters(p.Parameters);
            }
        }


        private static IEnumerable<ProductInstance> EnumerateSubproducts(ProductInstance product)
        {
            // Pre-order and lazily concatenated: product A with children B (which has child D) and
            // C yields A, B, D, C.
            IEnumerable<ProductInstance> res = Enumerable.Repeat(product, 1);

            foreach (var subres in product.Children.Select(c => EnumerateSubproducts(c)))
                res = res.Concat(subres);

            return res;
        }


        public IEnumerable<ProductInstance> EnumerateSubproducts()
        {
            return EnumerateSubproducts(Product);
        }


        protected virtual ProductElement CreateClone()
        {
            // Clone calls this first, so elements that do not override it cannot be cloned.
            throw new Exception("Cloning has been not implemented for this element!");
        }


        protected VisualScene Scene
        {
            get
            {
                return ((IViewContext3D)this.ViewContext).ViewManager.Scene;
            }
        }


        protected IEnumerable<string> MainParameterNames
        {
            get
            {
                return ProductDefinition.ParameterDefinitions.Select(ps => ps.ParameterName).Except(this.SecondaryParameterNames);
            }
        }


        /// <summary>
        /// Returns false when the name is unknown or the value already equals the current one;
        /// returns true once a differing value has been passed to TrySetValue.
        /// </summary>
        protected bool TrySet(string parName, object value)
        {
            if (Parameters.Any(i => i.Name == parName) && !Parameters[parName].Value.Equals(value))
            {
                Parameters[parName].TrySetValue(value, ValueChangeType.Normal);
                return true;
            }

            return false;
        }


        protected virtual void CopyDataIntoClone(ProductElement clone)
        {
            var newParams = new ParameterInstanceCollection(ProductDefinition.ParameterDefinitions);

            foreach (var parName in this.MainParameterNames)
            {
                var dup = DuplicationContext.DuplicateSingle<object>(Parameters[parName].Value);

                newParams[parName].TrySetValue(dup, ParameterDataHelper.GetChangeType(Parameters[parName].Data, ParameterIndex.Simple));
            }

            // Set on the field directly, so the clone's Parameters getter returns this collection
            // rather than building one from defaults.
            clone._parameters = newParams;
        }


        public ProductElement Clone()
        {
            var res = this.CreateClone();
            this.CopyDataIntoClone(res);
            return res;
        }


        public virtual bool Equals(ProductElement other)
        {
            // Equality means the same definition and equal main parameters; secondary parameters
            // are ignored.
            return this.ProductsAreEqual(other);
        }


        protected bool ProductsAreEqual(ProductElement other)
        {
            if (ProductDefinition != other.ProductDefinition) 
                return false;

            foreach (var prop in this.MainParameterNames)
            {
                if (!Parameters[prop].Equals(other.Parameters[prop]))
                    return false;
            }

            return true;
        }


        protected override void AfterFullDeserializationImpl(Welnevan.Serialization.DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            _library = deserializationContext.Data.GetSingleton<ProductLibrary>();

            if (_library == null) return;
            
            // Adopts the deserialized product's collection, so the parameters and the product
            // share it rather than the collection being rebuilt from defaults.
            if(Product!=null)
                _parameters = Product.Parameters;
        }

    }
}
