using System;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// Kapselung von Suspend und Resume für Zeichnungen auf Controls.
    /// </summary>
    /// <remarks>Mit using zu verwenden: using (new SuspendDrawingRegion(control)) { }</remarks>
    public class SuspendDrawingRegion : IDisposable
    {
        public Control Control { get; private set; }

        /// <summary>
        /// Erstellt ein SuspendDrawingRegion und haelt das Control an.
        /// </summary>
        /// <param name="control">Control dessen Zeichnung angehalten werden soll</param>
        public SuspendDrawingRegion(Control control)
        {
            // Drawing stays suspended until Dispose, so use this in a using block.
            Control = control;
            Control.SuspendDrawing();
        }
        /// <summary>
        /// Setzt das Control fort.
        /// </summary>
        public void Dispose()
        {
            // Resumes drawing each time Dispose is called.
            Control.ResumeDrawing();
        }
    }
}
