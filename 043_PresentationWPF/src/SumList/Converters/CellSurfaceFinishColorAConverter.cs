/*
 * Turns the "SurfaceFinishColorA" text of the row behind a DataGridCell into a Brush for display.
 * Input that is not a cell, or a cell without a DataRowView, gives null, while an empty, null or
 * unparseable colour gives a transparent brush.
 */
using Kernel.dotnet;
using System;
using System.Data;
using System.Windows.Media;

namespace Presentation.WPF.SumList.Converters
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;
    public class CellSurfaceFinishColorAConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Get the data context as a DataRowView
            if (!(value is DataGridCell cell))
                return null;

            if (!(cell.DataContext is DataRowView rowView))
                return null;

            var surfaceFinishColorAValue = rowView.Row["SurfaceFinishColorA"] as string;

            // Transparent is the default, so missing colours draw nothing rather than failing the
            // binding.
            Brush brush = Brushes.Transparent;
            if (!string.IsNullOrEmpty(surfaceFinishColorAValue))
            {
                var converter = new BrushConverter();

                try
                {
                    // BrushConverter accepts named colours and hex forms, e.g. "Red" or "#FF0000"
                    // give a solid brush.
                    brush = (Brush)converter.ConvertFromString(surfaceFinishColorAValue);
                }
                catch
                {
                    // Any parse failure, e.g. "xyz", is swallowed and falls back to transparent.
                    brush = Brushes.Transparent;
                }
            }

            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Not required for one-way binding
            throw new NotSupportedException();
        }
    }
}
