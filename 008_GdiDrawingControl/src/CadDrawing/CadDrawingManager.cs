/*
 * Keeps the GdiUserControl and VisualDrawingDatabase given to its constructor in protected fields,
 * so derived classes can reach both the control and the drawing data.
 */
using System.Windows.Forms;

using Welnevan.AppFwExt;

using VisualDrawing;

namespace GdiDrawingControl.CadDrawing
{
    public class CadDrawingManager
    {
        protected GdiUserControl mControl = null;
        protected VisualDrawingDatabase mDatabase = null;

        public CadDrawingManager(GdiUserControl pControl, VisualDrawingDatabase pDatabase, VisualDrawingTool.ApplicationExecute pAppExec)
        {
            mControl = pControl;            
            mDatabase = pDatabase;
        }
    }
}
