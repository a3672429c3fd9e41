/*
 * Wraps a GUI object and exposes its style as a read-write property. The wrapped object is visible
 * only inside the assembly, and subclasses reach it through the protected field.
 */
using System;

namespace Welnevan.ProductConfigurator.GUI
{
    public class ScriptGuiObject
    {
        protected GuiComponents.GuiObject _guiObject;

        internal GuiComponents.GuiObject GuiObject
        {
            get { return _guiObject; }
        }

        public String style
        {
            get { return _guiObject.Style; }
            set { _guiObject.Style = value; }
        }

        public ScriptGuiObject(GuiComponents.GuiObject guiObject)
        {
            _guiObject = guiObject;
        }
    }
}
