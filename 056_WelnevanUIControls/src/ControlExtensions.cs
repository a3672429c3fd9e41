using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// SuspendDrawing and ResumeDrawing bracket a rebuild of a control's children: layout is held
    /// back until the resume, which lays the control out once and repaints it with its children.
    /// </summary>
    public static class ControlExtensions
    {
        public static void SuspendDrawing(this Control control)
        {
            control.SuspendLayout();
        }

        public static void ResumeDrawing(this Control control)
        {
            control.ResumeLayout(true);
            control.Invalidate(true);
        }
    }
}
