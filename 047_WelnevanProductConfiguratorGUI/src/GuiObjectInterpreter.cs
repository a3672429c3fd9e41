/*
 * Base for interpreters that build a toolkit component from a GUI object, configure it, and nest
 * child components in containers. Components are passed as plain object, so each subclass casts to
 * its own control type.
 */
using Welnevan.ProductConfigurator.GUI.GuiComponents;

namespace Welnevan.ProductConfigurator.GUI
{
    public abstract class GuiObjectInterpreter
    {
        public abstract object CreateUIComponent();
        public abstract void AddChildToContainer(object containerComponent, object childComponent);

        public virtual void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productManager) { }

        /// <summary>
        /// Writes the value to the bound parameter, then updates the product.
        /// </summary>
        protected static void ChangeParameterAndUpdate(ParameterComponent pc, object paramValue, IProductUpdateManager productManager)
        {
            productManager.ChangeParameter(pc.ParameterIndex, paramValue);
            productManager.UpdateProduct();
        }
    }
}
