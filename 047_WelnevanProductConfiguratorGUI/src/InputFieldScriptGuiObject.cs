/*
 * Script wrapper for an input field GUI object. Besides the inherited style, it exposes the
 * field's button style, which is read from and written straight to the wrapped object.
 */
using System;

namespace Welnevan.ProductConfigurator.GUI
{
    public class InputFieldScriptGuiObject : ScriptGuiObject
    {
        private GuiComponents.InputField InputField{
            get { return _guiObject as GuiComponents.InputField; }
        }

        public String buttonstyle
        {
            get { return InputField.ButtonStyle; }
            set { InputField.ButtonStyle = value; }
        }

        public InputFieldScriptGuiObject(GuiComponents.GuiObject guiObject)
            : base(guiObject)
        {
            
        }
    }
}
