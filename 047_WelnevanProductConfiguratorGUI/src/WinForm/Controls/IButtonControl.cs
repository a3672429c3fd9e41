/*
 * Common surface for WinForms button-like controls: image, padding, text, tooltip and font, plus
 * the underlying Control itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Welnevan.ProductConfigurator.GUI.WinForm.Controls
{
    public interface IButtonControl
    {
        Image Image { get; set; }
        Padding Padding { get; set; }
        String Text { get; set; }
        String ToolTipText { get; set; }
        Font Font { get; set; }
        Control Control { get; }
    }
}
