/*
 * Material combo box that uses a RenviRenButton and, inside a DotNetBar GroupPanel, shifts its
 * location offset to (4, 18).
 */
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;

namespace RenviRen.Common.Controls
{
    public class RenviRenMaterialComboBox : MaterialComboBoxControl
    {
        public RenviRenMaterialComboBox(System.Windows.Forms.Control parent)
            : base(new RenviRenButton())
        {
            if (parent is DevComponents.DotNetBar.Controls.GroupPanel)
                base.LocationOffset = new System.Drawing.Point(4, 18);
        }
    }
}
