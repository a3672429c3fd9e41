/*
 * Wraps a delayed numeric text box, clamped to 1–100 and labelled in millimetres, and passes its
 * value changes on as TextSizeChanged events.
 */
using System.Windows.Forms;

namespace RenviRen.Common.Controls
{
    public partial class FontSizeControl : UserControl
    {
        public FontSizeControl()
        {
            InitializeComponent();
        }

        public FontSizeControl(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
    }
}
