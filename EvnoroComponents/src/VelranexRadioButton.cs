using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's radio button: a DotNetBar CheckBoxX drawn and grouped as a radio button.
    /// </summary>
    public class VelranexRadioButton : CheckBoxX
    {
        public VelranexRadioButton()
        {
            CheckBoxStyle = eCheckBoxStyle.RadioButton;
        }
    }
}
