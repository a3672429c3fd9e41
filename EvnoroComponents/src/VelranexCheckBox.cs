using DevComponents.DotNetBar.Controls;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's check box: a DotNetBar CheckBoxX, whose change can be cancelled (CheckedChanging).
    /// </summary>
    public class VelranexCheckBox : CheckBoxX
    {
    }
}
