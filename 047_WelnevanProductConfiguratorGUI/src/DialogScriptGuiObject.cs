/*
 * Script wrapper for a dialog GUI object, adding no members beyond its base class.
 */
namespace Welnevan.ProductConfigurator.GUI
{
    public class DialogScriptGuiObject : ScriptGuiObject
    {
        public DialogScriptGuiObject(GuiComponents.GuiObject guiObject)
            :base(guiObject)
        {

        }
    }
}
