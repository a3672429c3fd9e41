using DevComponents.DotNetBar.Controls;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's drop-down list: a DotNetBar ComboBoxEx, holding ComboItems or plain items.
    /// </summary>
    public class VelranexComboBox : ComboBoxEx
    {
    }
}
