using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GdiDrawingControl.CadDrawing;

namespace RenviRen.Common.Controls
{
    /// <summary>
    /// The tool buttons of the 2D drawing phase: the main tools (select, line, polygon) with the
    /// arc option, delete and cut, the perpendicular and parallel constraints and grid snapping.
    /// DrawingToolsUCController connects them to the CAD main tool.
    /// </summary>
    public class DrawingToolsUC : UserControl
    {
        public RadioButton rbtnSelect;
        public RadioButton rbtnLine;
        public RadioButton rbtnPolygon;
        public RadioButton rbtnArc;
        public Button pbtnDelete;
        public Button pbtnCut;
        public Button pbtnPerpendicularTool;
        public Button pbtnParallelTool;
        public CheckBox rbtnGridSnap;

        private readonly DrawingToolsUCController _controller;

        [Browsable(false)]
        public CDMainTool CDMainTool { get; set; }

        [Browsable(false)]
        public ContentApplication ContentApplication { get; set; }

        public DrawingToolsUC(IContainer container)
        {
            container?.Add(this);
            rbtnSelect = new RadioButton { Text = "Select", Checked = true };
            rbtnLine = new RadioButton { Text = "Line" };
            rbtnPolygon = new RadioButton { Text = "Polygon" };
            // The arc option is a flag of its own: in a panel of its own, it does not uncheck the tools.
            rbtnArc = new RadioButton { Text = "Arc", AutoCheck = false };
            rbtnArc.Click += (s, e) => rbtnArc.Checked = !rbtnArc.Checked;
            pbtnDelete = new Button { Text = "Delete" };
            pbtnCut = new Button { Text = "Cut" };
            pbtnPerpendicularTool = new Button { Text = "Perpendicular", Enabled = false };
            pbtnParallelTool = new Button { Text = "Parallel", Enabled = false };
            rbtnGridSnap = new CheckBox { Text = "Snap to grid" };
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            var arcPanel = new Panel { Size = new Size(100, 18) };
            arcPanel.Controls.Add(rbtnArc);
            foreach (Control c in new Control[] { rbtnSelect, rbtnLine, rbtnPolygon, arcPanel, pbtnDelete, pbtnCut, pbtnPerpendicularTool, pbtnParallelTool, rbtnGridSnap })
            {
                // Buttons take the height at which their captions show.
                c.Size = new Size(100, c is Button ? 23 : 18);
                layout.Controls.Add(c);
            }
            rbtnArc.Size = arcPanel.Size;
            Controls.Add(layout);
            _controller = new DrawingToolsUCController(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _controller.Detach();
            base.Dispose(disposing);
        }
    }
}
