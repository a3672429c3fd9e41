using DevComponents.DotNetBar.Controls;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's text box: a DotNetBar TextBoxX (border style, disabled colours).
    /// </summary>
    public class VelranexTextBox : TextBoxX
    {
    }
}
