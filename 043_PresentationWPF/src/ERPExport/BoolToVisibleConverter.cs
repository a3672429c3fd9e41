/*
 * Maps a boolean binding value to Visible when true and to Hidden otherwise, so a hidden element
 * keeps its layout space; converting back is refused.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Presentation.WPF.ERPExport
{
    /// <summary>
    /// Bool to visible converter.
    /// </summary>
    public class BoolToVisibleConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws for a null or non-boolean value.
            var val = (bool)value;
            if (val)
                return Visibility.Visible;
            else
                return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
