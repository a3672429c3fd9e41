using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    /// <summary>
    /// Base of the interpreters that build Windows Forms controls: a child control goes into the
    /// controls of its container.
    /// </summary>
    public abstract class WinformsGuiObjectInterpreter : GuiObjectInterpreter
    {
        public override void AddChildToContainer(object containerComponent, object childComponent)
        {
            ((Control)containerComponent).Controls.Add((Control)childComponent);
        }
    }
}
