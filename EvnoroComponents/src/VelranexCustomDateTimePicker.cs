using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's plain date picker: a Windows Forms DateTimePicker.
    /// </summary>
    public class VelranexCustomDateTimePicker : DateTimePicker
    {
    }
}
