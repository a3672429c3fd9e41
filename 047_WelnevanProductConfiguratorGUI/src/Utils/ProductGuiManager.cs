/*
 * Connects a product instance to a GUI built by a factory and passes GUI edits back to the
 * product. The constructor subscribes to the product's Updated event and builds the first GUI.
 * After that, each product update rebuilds the component and raises this manager's own Updated
 * event. Setting a parameter and updating the product are separate calls: a caller sets values
 * through ChangeParameter and then runs UpdateProduct with the options stored at construction.
 */
using System;
using System.Linq;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.GUI.Utils
{
    public class ProductGuiManager : IProductUpdateManager
    {
        private UpdateOptions _updateOptions;

        private GuiComponentFactory _factory;
        public ProductInstance Product
        {
            get;
            private set;
        }

        public object GuiComponent
        {
            get;
            private set;
        }

        public event Action Updated;

        #region IProductUpdateManager

        public ProductLibrary Library
        {
            get;
            private set;
        }

        #endregion

        #region Ctor

        /// <summary>
        /// The default options XOR DesignSpace into Full, which removes that flag when Full already
        /// contains it.
        /// </summary>
        public ProductGuiManager(GuiComponentFactory factory, ProductInstance product, UpdateOptions updateOptionsOnParameterChanges = UpdateOptions.Full ^ UpdateOptions.DesignSpace)
        {
            Product = product;
            Library = product.Library;
            _factory = factory;
            _updateOptions = updateOptionsOnParameterChanges;
            Product.Updated += Product_Updated;
            
            Init();
        }

        /// <summary>
        /// Each product update replaces GuiComponent with a newly built object, so code holding the
        /// old reference must read it again after Updated fires.
        /// </summary>
        private void Product_Updated(ProductInstance obj)
        {
            CreateGuiComponent();
            NotifyUpdated();
        }

        #endregion

        #region void Init()

        protected void Init()
        {
            CreateGuiComponent();
        }

        protected void CreateGuiComponent()
        {
            // Requires the product to have a ProductGui functionality; if the as-cast gives null,
            // reading RootElement throws NullReferenceException.
            var productGui = Product.TryGetFunctionality(FunctionalityFlags.Gui) as ProductGui;
            GuiComponent = _factory.CreateGuiComponent(productGui.RootElement, this);
        }
        #endregion

        protected void NotifyUpdated()
        {
            if (Updated != null)
                Updated();
        }

        #region Interface

        void IProductUpdateManager.ChangeParameter(NamedParameterIndex idx, object value)
        {
            //value verändern:
            Product.Parameters[idx.Name].TrySetValue(idx.Index, value, ValueChangeType.UserGUI, false);
        }

        void IProductUpdateManager.UpdateProduct()
        {
            Product.Update(_updateOptions);
        }

        public void ClearEventInvocations()
        {
            // With no subscribers there is nothing to remove. Otherwise the loop runs over the
            // snapshot array from GetInvocationList, so unsubscribing inside the loop is allowed.
            if (Updated == null)
                return;
            // removes _all_ event handlers attached to the event "Updated"!
            foreach (var action in Updated.GetInvocationList())
                Updated -= (Action)action;
        }

        #endregion
    }
}
