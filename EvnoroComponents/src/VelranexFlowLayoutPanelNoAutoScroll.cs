using System.Drawing;
using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// A layout panel of rows and columns (its callers place their parts in cells) that keeps its
    /// scroll position when a child gets the focus, instead of scrolling that child into view.
    /// </summary>
    public class VelranexFlowLayoutPanelNoAutoScroll : TableLayoutPanel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            return DisplayRectangle.Location;
        }
    }
}
