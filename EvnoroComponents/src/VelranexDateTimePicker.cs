using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's date input: a Windows Forms DateTimePicker with a DotNetBar background style
    /// that callers colour.
    /// </summary>
    public class VelranexDateTimePicker : DateTimePicker
    {
        private ElementStyle backgroundStyle;

        public ElementStyle BackgroundStyle
        {
            get { return backgroundStyle ?? (backgroundStyle = new ElementStyle()); }
        }
    }
}
