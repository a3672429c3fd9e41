using System;
using System.Windows.Forms;

namespace Presentation.Winforms.GraphicPanel
{
    /// <summary>
    /// Base of the tools in Panel_3D.Tools. The panel hands each mouse and key event to every
    /// tool, last added first; a tool returns true when it changed what is shown, and the panel
    /// then repaints. Detach is called when a tool is taken off the panel.
    /// </summary>
    public abstract class Tool
    {
        public virtual bool OnMouseDown(object sender, MouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseUp(object sender, MouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseMove(object sender, MouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseClick(object sender, MouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseEnter(object sender, EventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseLeave(object sender, EventArgs e)
        {
            return false;
        }

        public virtual bool OnKeyPress(object sender, Keys e)
        {
            return false;
        }

        public virtual void Detach()
        {
        }

        /// <summary>
        /// Raised, with the tool, when the tool has applied a change to the model.
        /// </summary>
        public event Action<object> Applyed;

        public void OnApplyed()
        {
            Applyed?.Invoke(this);
        }
    }
}
