using System.Windows.Forms;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// The palette window that the edge colour options open beside the editor. The program's
    /// files give it no colours to list, so it shows none.
    /// </summary>
    public class EdgeColorPaletteForm : Form
    {
        public EdgeColorPaletteForm()
        {
            ClientSize = new System.Drawing.Size(240, 160);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "EdgeColorPaletteForm";
            ShowInTaskbar = false;
            Text = "Edge color palette";
        }
    }
}
