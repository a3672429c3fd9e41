using System.Windows.Forms;

namespace ConverterLibrary
{
    /// <summary>
    /// Binds a control property to a property of an object, both ways: the control shows the
    /// object's value and writes the value the user enters back.
    /// </summary>
    public static class BindHelper
    {
        public static Binding Bind(Control pControl, string pControlProperty, object pSource, string pSourceProperty)
        {
            return pControl.DataBindings.Add(pControlProperty, pSource, pSourceProperty, false, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
