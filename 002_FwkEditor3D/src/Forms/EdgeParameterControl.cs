using System.Linq;
using System.Windows.Forms;
using Framework3D.Geometry;
using Kernel.dotnet;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// The parameters of the selected edges (the type of each), the realistic edge view switch
    /// and the button that reverses the orientation of the selected edges.
    /// </summary>
    public class EdgeParameterControl : ParameterControl
    {
        private readonly CheckBox cb_realisticView = new CheckBox();
        private readonly Button bt_reverse = new Button();

        public EdgeParameterControl(MainForm mainForm)
            : base(mainForm)
        {
            Panel p_bottom = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            cb_realisticView.Text = "Realistic view";
            cb_realisticView.AutoSize = true;
            cb_realisticView.Location = new System.Drawing.Point(4, 6);
            cb_realisticView.CheckedChanged += (sender, e) => Redraw();
            bt_reverse.Text = "Reverse";
            bt_reverse.Location = new System.Drawing.Point(150, 3);
            bt_reverse.Click += (sender, e) => ReverseSelectedEdges();
            p_bottom.Controls.Add(cb_realisticView);
            p_bottom.Controls.Add(bt_reverse);
            Controls.Add(p_bottom);
        }

        public bool CheckBoxRealisticEdgeViewChecked
        {
            get { return cb_realisticView.Checked; }
        }

        public bool ReverseButtonEnabled
        {
            get { return bt_reverse.Enabled; }
            set { bt_reverse.Enabled = value; }
        }

        public void set_reverse_Enabled(bool enabled)
        {
            bt_reverse.Enabled = enabled;
        }

        protected override void FillParameters()
        {
            foreach (HydroWireframeEdge edge in mainForm.selectTool.SelectedEdges.OfType<HydroWireframeEdge>())
            {
                AddParameter("Edge", edge.EdgeTypeName);
            }
        }

        /// <summary>
        /// Mirrors each selected edge, so its oriented direction (and its left and right sides)
        /// turn round, and rebuilds the model and the view.
        /// </summary>
        private void ReverseSelectedEdges()
        {
            foreach (HydroWireframeEdge edge in mainForm.selectTool.SelectedEdges.OfType<HydroWireframeEdge>())
            {
                edge.Mirrored = !edge.Mirrored;
                edge.InvalidateModelObject();
                edge.InvalidateGraphElement();
            }
            mainForm.Framework3D.UpdateWireframeModelObject(new M_NoError());
            Redraw();
        }

        private void Redraw()
        {
            mainForm.Framework3D.Wireframe.EdgesInvalidate();
            mainForm.Scene.Update();
            mainForm.panel_3D1.Invalidate();
        }
    }
}
