using System.ComponentModel;
using DevComponents.DotNetBar.Controls;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's drop-down list: a DotNetBar ComboBoxEx, holding ComboItems or plain items.
    /// The designers bracket its set-up with BeginInit and EndInit.
    /// </summary>
    public class VelranexComboBox : ComboBoxEx, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
