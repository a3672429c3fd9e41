using System.Windows.Forms;
using GdiDrawingControl;
using RenviRen.Tools;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace RenviRen.App
{
    /// <summary>
    /// The content while the divisions of the selected covering planes are defined: the unfolded
    /// planes in the 2-D control under a tool bar for selecting, placing and deleting bars, undo,
    /// and applying or dropping the changes.
    /// </summary>
    public class DivisionEditor : UserControl
    {
        private readonly ExtendedDivisionManager _manager;

        public DivisionEditor(ExtendedDivisionManager manager)
        {
            _manager = manager;
            var tools = new ToolStrip { Dock = DockStyle.Top };
            tools.Items.Add("Select", null, (s, e) => _manager.SetSelectionTool());
            tools.Items.Add("Vertical bar", null, (s, e) => _manager.SetSegmentPlacementTool(Orientation.Vertical, true));
            tools.Items.Add("Horizontal bar", null, (s, e) => _manager.SetSegmentPlacementTool(Orientation.Horizontal, true));
            tools.Items.Add("Delete", null, (s, e) => _manager.DeleteSelectedSegments());
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add("Undo", null, (s, e) => _manager.Undo());
            tools.Items.Add("Redo", null, (s, e) => _manager.Redo());
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add("Apply", null, (s, e) => _manager.EndComplexDivisionDefinition(true));
            tools.Items.Add("Cancel", null, (s, e) => _manager.EndComplexDivisionDefinition(false));
            Controls.Add(tools);
        }

        /// <summary>
        /// Takes the 2-D control, which the documentation shows too, below the tool bar.
        /// </summary>
        public void Host(GdiUserControl control)
        {
            if (control.Parent != this)
            {
                control.Parent?.Controls.Remove(control);
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
                control.BringToFront();
            }
        }
    }
}

namespace RenviRen.App
{
    /// <summary>
    /// The panel of the divisions phase: 055's covering plane selection panel, knowing the
    /// application whose status messages it clears when its phase is entered.
    /// </summary>
    public class DivisionsPanel : RenviRen.Tools.Controls.CoveringPlaneSelectionPanel
    {
        public DivisionsPanel(RenviRen.Common.ContentApplication application, ExtendedDivisionManager manager)
        {
            _contentApp = application;
            Manager = manager;
        }
    }
}
