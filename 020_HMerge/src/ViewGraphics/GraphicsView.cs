/*
 * Shows two graphics controls in the two panels of a split container filling the form. SetGraphs
 * can replace them later, and either side may be null to leave that panel empty.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HMerge.ViewGraphics
{
    /// <summary>
    /// Preview window of a leaf: the left and right graphics controls side by side.
    /// </summary>
    public class GraphicsView : Form
    {
        private readonly SplitContainer split = new SplitContainer();

        public GraphicsView(UserControl left, UserControl right)
        {
            // The start position is Manual, so the window does not center itself and keeps
            // whatever Location it is given.
            Size = new Size(720, 360);
            StartPosition = FormStartPosition.Manual;
            split.Dock = DockStyle.Fill;
            // 360 of the 720-pixel width, so the two panels start about equal.
            split.SplitterDistance = 360;
            Controls.Add(split);
            SetGraphs(left, right);
        }

        public void SetGraphs(UserControl left, UserControl right)
        {
            SetGraph(split.Panel1, left);
            SetGraph(split.Panel2, right);
        }

        private static void SetGraph(Panel panel, UserControl graph)
        {
            // Clear takes the old control out of the panel without disposing it.
            panel.Controls.Clear();
            if (graph != null)
            {
                // Docked to fill, so the control resizes with its panel.
                graph.Dock = DockStyle.Fill;
                panel.Controls.Add(graph);
            }
        }
    }
}
