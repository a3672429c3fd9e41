using DevComponents.Editors.DateTimeAdv;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's date input: a DotNetBar DateTimeInput, coloured through its BackgroundStyle.
    /// </summary>
    public class VelranexDateTimePicker : DateTimeInput
    {
    }
}
