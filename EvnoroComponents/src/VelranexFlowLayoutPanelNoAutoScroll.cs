using System.Drawing;
using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// A FlowLayoutPanel that keeps its scroll position when a child gets the focus, instead of
    /// scrolling that child into view.
    /// </summary>
    public class VelranexFlowLayoutPanelNoAutoScroll : FlowLayoutPanel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            return DisplayRectangle.Location;
        }
    }
}
