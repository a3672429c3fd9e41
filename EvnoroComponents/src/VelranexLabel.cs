using DevComponents.DotNetBar;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's label: a DotNetBar LabelX.
    /// </summary>
    public class VelranexLabel : LabelX
    {
    }
}
