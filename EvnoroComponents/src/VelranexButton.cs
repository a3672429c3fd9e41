using DevComponents.DotNetBar;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's push button: a DotNetBar ButtonX with the program's look set by its callers.
    /// </summary>
    public class VelranexButton : ButtonX
    {
    }
}
