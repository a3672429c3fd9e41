using DevComponents.DotNetBar.Controls;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's grid: a DotNetBar DataGridViewX.
    /// </summary>
    public class VelranexDataGridView : DataGridViewX
    {
    }
}
