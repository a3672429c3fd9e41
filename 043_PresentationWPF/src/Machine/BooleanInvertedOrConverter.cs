using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Presentation.WPF.Machine
{
    /// <summary>
    /// True when none of the bound values is true (the inverse of their OR): e.g. a check box
    /// enabled unless the dialog is read-only or another option covers it.
    /// </summary>
    public class BooleanInvertedOrConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return !values.OfType<bool>().Any(v => v);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
