/*
 * A plain GuiObject that accepts children and can be duplicated, acting as a grouping node in the
 * tree.
 */
using Welnevan.ProductConfigurator.GUI.GuiComponents;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class Container : GuiObject
    {
        public Container() : base() { }

        protected override GuiObject CreateClone()
        {
            return new Container();
        }
    }
}
