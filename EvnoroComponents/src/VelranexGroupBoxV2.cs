using DevComponents.DotNetBar.Controls;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's titled group frame: a DotNetBar GroupPanel, coloured through its Style.
    /// </summary>
    public class VelranexGroupBoxV2 : GroupPanel
    {
    }
}
